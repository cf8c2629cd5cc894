// Stand-in for Unity's Sprite: keeps the texture and area it was made from; nothing is drawn.
namespace UnityEngine
{
	public class Sprite : Object
	{
		private Texture2D m_Texture;
		private Rect m_Rect;
		private Vector2 m_Pivot;
		private float m_PixelsPerUnit = 100f;

		private Sprite() { }

		public Texture2D texture { get { return m_Texture; } }
		public Rect rect { get { return m_Rect; } }
		public Vector2 pivot { get { return m_Pivot; } }
		public float pixelsPerUnit { get { return m_PixelsPerUnit; } }

		// pivot is relative to the area (0.5, 0.5 is its centre), kept in pixels as Unity gives it back.
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
		{
			return new Sprite
			{
				m_Texture = texture,
				m_Rect = rect,
				m_Pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height),
				m_PixelsPerUnit = pixelsPerUnit,
			};
		}
	}
}
