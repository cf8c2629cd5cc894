// Stand-in for Unity's Rect: an axis-aligned 2D rectangle (x, y, width, height).
using System;

namespace UnityEngine
{
	[Serializable]
	public struct Rect : IEquatable<Rect>
	{
		float m_XMin;
		float m_YMin;
		float m_Width;
		float m_Height;

		public Rect(float x, float y, float width, float height) { m_XMin = x; m_YMin = y; m_Width = width; m_Height = height; }
		public Rect(Vector2 position, Vector2 size) : this(position.x, position.y, size.x, size.y) { }

		public float x { get => m_XMin; set => m_XMin = value; }
		public float y { get => m_YMin; set => m_YMin = value; }
		public float width { get => m_Width; set => m_Width = value; }
		public float height { get => m_Height; set => m_Height = value; }

		/// <summary>
		/// Here xMin and xMax take the smaller and larger edge, so a negative width still gives
		/// xMin &lt;= xMax, and Contains can hold points. Unity returns x as stored and xMax as x +
		/// width.
		/// </summary>
		public float xMin => Math.Min(m_XMin, m_XMin + m_Width);
		public float yMin => Math.Min(m_YMin, m_YMin + m_Height);
		public float xMax => Math.Max(m_XMin, m_XMin + m_Width);
		public float yMax => Math.Max(m_YMin, m_YMin + m_Height);

		public Vector2 position => new Vector2(m_XMin, m_YMin);
		public Vector2 size => new Vector2(m_Width, m_Height);
		public Vector2 center => new Vector2(m_XMin + m_Width / 2f, m_YMin + m_Height / 2f);

		public bool Contains(Vector2 point) => point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
		public bool Contains(Vector3 point) => Contains((Vector2)point);

		public static bool operator ==(Rect lhs, Rect rhs) => lhs.Equals(rhs);
		public static bool operator !=(Rect lhs, Rect rhs) => !lhs.Equals(rhs);

		public bool Equals(Rect other) => m_XMin.Equals(other.m_XMin) && m_YMin.Equals(other.m_YMin) && m_Width.Equals(other.m_Width) && m_Height.Equals(other.m_Height);
		public override bool Equals(object other) => other is Rect r && Equals(r);
		public override int GetHashCode() => HashCode.Combine(m_XMin, m_YMin, m_Width, m_Height);
	}
}
