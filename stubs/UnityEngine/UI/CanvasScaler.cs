// Stand-in for Unity's CanvasScaler: keeps its scaling settings; nothing is laid out.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	/// <summary>
	/// Declares no required Canvas, unlike Unity's CanvasScaler, which requires one on its
	/// GameObject.
	/// </summary>
	public class CanvasScaler : UIBehaviour
	{
		public enum ScaleMode
		{
			ConstantPixelSize,
			ScaleWithScreenSize,
			ConstantPhysicalSize,
		}

		public enum ScreenMatchMode
		{
			MatchWidthOrHeight = 0,
			Expand = 1,
			Shrink = 2,
		}

		[SerializeField] private ScaleMode m_UiScaleMode = ScaleMode.ConstantPixelSize;
		[SerializeField] private Vector2 m_ReferenceResolution = new Vector2(800f, 600f);
		[SerializeField] private ScreenMatchMode m_ScreenMatchMode = ScreenMatchMode.MatchWidthOrHeight;

		public ScaleMode uiScaleMode { get { return m_UiScaleMode; } set { m_UiScaleMode = value; } }
		public Vector2 referenceResolution { get { return m_ReferenceResolution; } set { m_ReferenceResolution = value; } }
		public ScreenMatchMode screenMatchMode { get { return m_ScreenMatchMode; } set { m_ScreenMatchMode = value; } }
	}
}
