// Stand-in for Unity's Collider, SphereCollider, BoxCollider and CapsuleCollider: plain shapes that Physics queries test in world space.
namespace UnityEngine
{
	public class Collider : Component
	{
		[SerializeField] bool m_Enabled = true;
		[SerializeField] bool m_IsTrigger;

		public bool enabled { get => m_Enabled; set => m_Enabled = value; }
		public bool isTrigger { get => m_IsTrigger; set => m_IsTrigger = value; }

		// The largest absolute axis of the world scale, which scales radii as in Unity.
		internal float MaxScale()
		{
			Vector3 s = transform.lossyScale;
			return Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
		}

		internal virtual bool OverlapsSphere(Vector3 center, float radius) => false;
		internal virtual bool OverlapsBox(Vector3 center, Vector3 halfExtents, Quaternion orientation) => false;
	}

	public class SphereCollider : Collider
	{
		[SerializeField] Vector3 m_Center;
		[SerializeField] float m_Radius = 0.5f;

		public Vector3 center { get => m_Center; set => m_Center = value; }
		public float radius { get => m_Radius; set => m_Radius = value; }

		internal override bool OverlapsSphere(Vector3 c, float r) => Shapes.SphereSphere(transform.TransformPoint(m_Center), m_Radius * MaxScale(), c, r);
		internal override bool OverlapsBox(Vector3 c, Vector3 h, Quaternion o) => Shapes.SphereBox(transform.TransformPoint(m_Center), m_Radius * MaxScale(), c, h, o);
	}

	public class BoxCollider : Collider
	{
		[SerializeField] Vector3 m_Center;
		[SerializeField] Vector3 m_Size = Vector3.one;

		public Vector3 center { get => m_Center; set => m_Center = value; }
		public Vector3 size { get => m_Size; set => m_Size = value; }

		Vector3 WorldHalfExtents()
		{
			Vector3 s = transform.lossyScale;
			return new Vector3(Mathf.Abs(m_Size.x * s.x), Mathf.Abs(m_Size.y * s.y), Mathf.Abs(m_Size.z * s.z)) * 0.5f;
		}

		internal override bool OverlapsSphere(Vector3 c, float r) => Shapes.SphereBox(c, r, transform.TransformPoint(m_Center), WorldHalfExtents(), transform.rotation);
		internal override bool OverlapsBox(Vector3 c, Vector3 h, Quaternion o) => Shapes.BoxBox(transform.TransformPoint(m_Center), WorldHalfExtents(), transform.rotation, c, h, o);
	}

	// Tested as its bounding sphere.
	public class CapsuleCollider : Collider
	{
		[SerializeField] Vector3 m_Center;
		[SerializeField] float m_Radius = 0.5f;
		[SerializeField] float m_Height = 2f;
		[SerializeField] int m_Direction = 1;

		public Vector3 center { get => m_Center; set => m_Center = value; }
		public float radius { get => m_Radius; set => m_Radius = value; }
		public float height { get => m_Height; set => m_Height = value; }
		public int direction { get => m_Direction; set => m_Direction = value; }

		/// <summary>
		/// m_Direction is never read here, unlike Unity, which tests the capsule along that axis.
		/// The bounding sphere (the larger of radius and half height) fits the capsule along any
		/// axis. The defaults give 1 × MaxScale.
		/// </summary>
		float WorldRadius() => Mathf.Max(m_Radius, m_Height * 0.5f) * MaxScale();

		internal override bool OverlapsSphere(Vector3 c, float r) => Shapes.SphereSphere(transform.TransformPoint(m_Center), WorldRadius(), c, r);
		internal override bool OverlapsBox(Vector3 c, Vector3 h, Quaternion o) => Shapes.SphereBox(transform.TransformPoint(m_Center), WorldRadius(), c, h, o);
	}

	static class Shapes
	{
		public static bool SphereSphere(Vector3 c1, float r1, Vector3 c2, float r2)
		{
			float r = r1 + r2;
			return (c1 - c2).sqrMagnitude <= r * r;
		}

		public static bool SphereBox(Vector3 sphereCenter, float radius, Vector3 boxCenter, Vector3 halfExtents, Quaternion orientation)
		{
			Vector3 local = Quaternion.Inverse(orientation) * (sphereCenter - boxCenter);
			Vector3 closest = new Vector3(
				Mathf.Clamp(local.x, -halfExtents.x, halfExtents.x),
				Mathf.Clamp(local.y, -halfExtents.y, halfExtents.y),
				Mathf.Clamp(local.z, -halfExtents.z, halfExtents.z));
			return (local - closest).sqrMagnitude <= radius * radius;
		}

		// Separating axis test of two oriented boxes.
		public static bool BoxBox(Vector3 ca, Vector3 ha, Quaternion oa, Vector3 cb, Vector3 hb, Quaternion ob)
		{
			Vector3[] a = { oa * Vector3.right, oa * Vector3.up, oa * Vector3.forward };
			Vector3[] b = { ob * Vector3.right, ob * Vector3.up, ob * Vector3.forward };
			Vector3 d = cb - ca;
			for (int i = 0; i < 3; i++)
			{
				if (Separated(a[i], d, a, ha, b, hb) || Separated(b[i], d, a, ha, b, hb))
					return false;
				for (int j = 0; j < 3; j++)
				{
					Vector3 axis = Vector3.Cross(a[i], b[j]);
					if (axis.sqrMagnitude > 1e-6f && Separated(axis, d, a, ha, b, hb))
						return false;
				}
			}
			return true;
		}

		static bool Separated(Vector3 axis, Vector3 d, Vector3[] a, Vector3 ha, Vector3[] b, Vector3 hb)
		{
			float ra = ha.x * Mathf.Abs(Vector3.Dot(a[0], axis)) + ha.y * Mathf.Abs(Vector3.Dot(a[1], axis)) + ha.z * Mathf.Abs(Vector3.Dot(a[2], axis));
			float rb = hb.x * Mathf.Abs(Vector3.Dot(b[0], axis)) + hb.y * Mathf.Abs(Vector3.Dot(b[1], axis)) + hb.z * Mathf.Abs(Vector3.Dot(b[2], axis));
			return Mathf.Abs(Vector3.Dot(d, axis)) > ra + rb;
		}
	}
}
