// Stand-in for Unity's AnimationCurve and Keyframe: keys with tangents, evaluated as Hermite segments, clamped at the ends.
using System;

namespace UnityEngine
{
	[Serializable]
	public struct Keyframe
	{
		public float time;
		public float value;
		public float inSlope;
		public float outSlope;

		public Keyframe(float _time, float _value, float _inSlope = 0f, float _outSlope = 0f)
		{
			time = _time;
			value = _value;
			inSlope = _inSlope;
			outSlope = _outSlope;
		}
	}

	[Serializable]
	public class AnimationCurve
	{
		[SerializeField] private Keyframe[] m_Curve = new Keyframe[0];

		public AnimationCurve()
		{
		}

		public AnimationCurve(params Keyframe[] _keys)
		{
			m_Curve = _keys;
		}

		/// <summary>
		/// Returns the stored array itself, unlike Unity, which returns a copy, so editing an
		/// element here changes the curve.
		/// </summary>
		public Keyframe[] keys { get { return m_Curve; } }

		public float Evaluate(float _time)
		{
			if (m_Curve.Length == 0)
			{
				return 0f;
			}
			if (_time <= m_Curve[0].time)
			{
				return m_Curve[0].value;
			}
			for (int i = 1; i < m_Curve.Length; i++)
			{
				Keyframe a = m_Curve[i - 1];
				Keyframe b = m_Curve[i];
				if (_time <= b.time)
				{
					float dt = b.time - a.time;
					float t = (_time - a.time) / dt;
					float t2 = t * t;
					float t3 = t2 * t;
					return (2 * t3 - 3 * t2 + 1) * a.value + (t3 - 2 * t2 + t) * dt * a.outSlope + (-2 * t3 + 3 * t2) * b.value + (t3 - t2) * dt * b.inSlope;
				}
			}
			return m_Curve[m_Curve.Length - 1].value;
		}
	}
}
