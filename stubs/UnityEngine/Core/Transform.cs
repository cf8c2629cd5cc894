// Stand-in for Unity's Transform and RectTransform: hierarchy, local and world position/rotation/scale, point conversions.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Vector3 localPositionValue;
		internal Quaternion localRotationValue = Quaternion.identity;
		internal Vector3 localScaleValue = Vector3.one;
		internal Transform parentRef;
		internal readonly List<Transform> children = new List<Transform>();

		protected Transform() { }

		public Vector3 localPosition
		{
			get { return localPositionValue; }
			set { localPositionValue = value; }
		}

		public Quaternion localRotation
		{
			get { return localRotationValue; }
			set { localRotationValue = value; }
		}

		public Vector3 localScale
		{
			get { return localScaleValue; }
			set { localScaleValue = value; }
		}

		public Vector3 position
		{
			get { return (object)parentRef == null ? localPositionValue : parentRef.TransformPoint(localPositionValue); }
			set { localPositionValue = (object)parentRef == null ? value : parentRef.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return (object)parentRef == null ? localRotationValue : parentRef.rotation * localRotationValue; }
			set { localRotationValue = (object)parentRef == null ? value : Quaternion.Inverse(parentRef.rotation) * value; }
		}

		/// <summary>
		/// Multiplies the scales component by component and ignores parent rotation, so it differs
		/// from Unity's lossyScale when a rotated parent has non-uniform scale.
		/// </summary>
		public Vector3 lossyScale { get { return (object)parentRef == null ? localScaleValue : Mul(parentRef.lossyScale, localScaleValue); } }

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 up { get { return rotation * Vector3.up; } }

		public Vector3 right { get { return rotation * Vector3.right; } }

		public Transform parent
		{
			get { return parentRef; }
			set { SetParent(value); }
		}

		public Transform root
		{
			get
			{
				Transform t = this;
				while ((object)t.parentRef != null) t = t.parentRef;
				return t;
			}
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		public void SetParent(Transform p) { SetParent(p, true); }

		public void SetParent(Transform p, bool worldPositionStays)
		{
			for (Transform t = p; (object)t != null; t = t.parentRef)
				if (ReferenceEquals(t, this))
				{
					Debug.LogError("Cannot parent a Transform to itself or to one of its children.");
					return;
				}
			Vector3 worldPosition = position, worldScale = lossyScale;
			Quaternion worldRotation = rotation;
			Link(p);
			if (worldPositionStays)
			{
				position = worldPosition;
				rotation = worldRotation;
				localScaleValue = (object)p == null ? worldScale : Div(worldScale, p.lossyScale);
			}
			Engine.RefreshTree(gameObjectRef);
		}

		internal void Link(Transform p)
		{
			if ((object)parentRef != null) parentRef.children.Remove(this);
			parentRef = p;
			if ((object)p == null) return;
			p.children.Add(this);
			Engine.SetScene(gameObjectRef, p.gameObjectRef.sceneData);
		}

		public Vector3 TransformPoint(Vector3 point)
		{
			Vector3 p = localPositionValue + localRotationValue * Mul(localScaleValue, point);
			return (object)parentRef == null ? p : parentRef.TransformPoint(p);
		}

		public Vector3 TransformPoint(float x, float y, float z) { return TransformPoint(new Vector3(x, y, z)); }

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 p = (object)parentRef == null ? point : parentRef.InverseTransformPoint(point);
			return Div(Quaternion.Inverse(localRotationValue) * (p - localPositionValue), localScaleValue);
		}

		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }

		public Vector3 TransformVector(Vector3 vector)
		{
			Vector3 v = localRotationValue * Mul(localScaleValue, vector);
			return (object)parentRef == null ? v : parentRef.TransformVector(v);
		}

		public void Rotate(Vector3 eulers) { localRotationValue = localRotationValue * Quaternion.Euler(eulers); }

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 d = worldPosition - position;
			if (d.x == 0f && d.y == 0f && d.z == 0f) return;
			rotation = Quaternion.LookRotation(d, worldUp);
		}

		static Vector3 Mul(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }

		static Vector3 Div(Vector3 a, Vector3 b) { return new Vector3(b.x == 0f ? 0f : a.x / b.x, b.y == 0f ? 0f : a.y / b.y, b.z == 0f ? 0f : a.z / b.z); }
	}

	public sealed class RectTransform : Transform
	{
		Vector2 pivotValue = new Vector2(0.5f, 0.5f);

		RectTransform() { }

		public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);

		public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);

		public Vector2 anchoredPosition { get; set; }

		public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);

		public Vector2 offsetMin
		{
			get { return anchoredPosition - new Vector2(sizeDelta.x * pivotValue.x, sizeDelta.y * pivotValue.y); }
			set
			{
				Vector2 d = value - offsetMin;
				sizeDelta = sizeDelta - d;
				anchoredPosition = anchoredPosition + new Vector2(d.x * (1f - pivotValue.x), d.y * (1f - pivotValue.y));
			}
		}

		public Vector2 offsetMax
		{
			get { return anchoredPosition + new Vector2(sizeDelta.x * (1f - pivotValue.x), sizeDelta.y * (1f - pivotValue.y)); }
			set
			{
				Vector2 d = value - offsetMax;
				sizeDelta = sizeDelta + d;
				anchoredPosition = anchoredPosition + new Vector2(d.x * pivotValue.x, d.y * pivotValue.y);
			}
		}

		internal void CopyFrom(RectTransform other)
		{
			pivotValue = other.pivotValue;
			anchorMin = other.anchorMin;
			anchorMax = other.anchorMax;
			anchoredPosition = other.anchoredPosition;
			sizeDelta = other.sizeDelta;
		}
	}
}
