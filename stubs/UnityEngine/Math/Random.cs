// Stand-in for Unity's Random: a seedable xorshift128 generator; the same seed gives the same sequence.
using System;

namespace UnityEngine
{
	public static class Random
	{
		static uint s0, s1, s2, s3;

		/// <summary>
		/// Every run here starts from seed 0, so unless InitState is called the sequence is the
		/// same each time. Unity instead seeds its generator with a varying value when the engine
		/// starts.
		/// </summary>
		static Random() { InitState(0); }

		public static void InitState(int seed)
		{
			s0 = (uint)seed;
			s1 = s0 * 1812433253u + 1u;
			s2 = s1 * 1812433253u + 1u;
			s3 = s2 * 1812433253u + 1u;
		}

		static uint Next()
		{
			uint t = s0 ^ (s0 << 11);
			s0 = s1;
			s1 = s2;
			s2 = s3;
			s3 = s3 ^ (s3 >> 19) ^ t ^ (t >> 8);
			return s3;
		}

		// Inclusive of 0 and 1, as Unity's.
		public static float value => (Next() & 0x7FFFFFu) / (float)0x7FFFFF;

		public static float Range(float minInclusive, float maxInclusive) => minInclusive + (maxInclusive - minInclusive) * value;

		public static int Range(int minInclusive, int maxExclusive)
		{
			if (minInclusive < maxExclusive)
				return (int)(minInclusive + Next() % (long)((long)maxExclusive - minInclusive));
			if (minInclusive > maxExclusive)
				return (int)(minInclusive - Next() % (long)((long)minInclusive - maxExclusive));
			return minInclusive;
		}

		public static Vector3 insideUnitSphere
		{
			get
			{
				while (true)
				{
					Vector3 v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
					if (v.sqrMagnitude <= 1f)
						return v;
				}
			}
		}

		public static Vector3 onUnitSphere
		{
			get
			{
				while (true)
				{
					Vector3 v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
					float sqr = v.sqrMagnitude;
					if (sqr <= 1f && sqr > 0.0001f)
						return v / (float)Math.Sqrt(sqr);
				}
			}
		}

		public static Vector2 insideUnitCircle
		{
			get
			{
				while (true)
				{
					Vector2 v = new Vector2(Range(-1f, 1f), Range(-1f, 1f));
					if (v.sqrMagnitude <= 1f)
						return v;
				}
			}
		}

		public static Quaternion rotation
		{
			get
			{
				while (true)
				{
					Quaternion q = new Quaternion(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
					float sqr = Quaternion.Dot(q, q);
					if (sqr <= 1f && sqr > 0.0001f)
						return Quaternion.Normalize(q);
				}
			}
		}
	}
}
