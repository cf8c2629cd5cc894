// Stand-in for Unity's Canvas, CanvasGroup and CanvasRenderer: they keep their settings; nothing is drawn.
namespace UnityEngine
{
	public enum RenderMode
	{
		ScreenSpaceOverlay = 0,
		ScreenSpaceCamera = 1,
		WorldSpace = 2,
	}

	public class Canvas : Behaviour
	{
		[SerializeField] private RenderMode m_RenderMode = RenderMode.ScreenSpaceOverlay;
		[SerializeField] private float m_PlaneDistance = 100f;
		[SerializeField] private int m_SortingOrder;
		private Camera m_Camera;

		public RenderMode renderMode { get { return m_RenderMode; } set { m_RenderMode = value; } }
		public Camera worldCamera { get { return m_Camera; } set { m_Camera = value; } }
		public float planeDistance { get { return m_PlaneDistance; } set { m_PlaneDistance = value; } }
		public int sortingOrder { get { return m_SortingOrder; } set { m_SortingOrder = value; } }
	}

	public class CanvasGroup : Behaviour
	{
		[SerializeField] private float m_Alpha = 1f;
		[SerializeField] private bool m_Interactable = true;

		public float alpha { get { return m_Alpha; } set { m_Alpha = Mathf.Clamp01(value); } }
		public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
	}

	public class CanvasRenderer : Component
	{
	}
}
