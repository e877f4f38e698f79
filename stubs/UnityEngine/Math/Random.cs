// Stand-in for the Unity engine: UnityEngine.Random, a seedable xorshift128 generator (deterministic after InitState).
using System;

namespace UnityEngine
{
	public static class Random
	{
		[Serializable]
		public struct State
		{
			internal uint s0;
			internal uint s1;
			internal uint s2;
			internal uint s3;
		}

		private static State sState = CreateState(Environment.TickCount);

		private static State CreateState(int seed)
		{
			State state;
			state.s0 = (uint)seed;
			state.s1 = state.s0 * 1812433253u + 1u;
			state.s2 = state.s1 * 1812433253u + 1u;
			state.s3 = state.s2 * 1812433253u + 1u;
			if ((state.s0 | state.s1 | state.s2 | state.s3) == 0u)
			{
				state.s3 = 1u;
			}
			return state;
		}

		public static void InitState(int seed)
		{
			sState = CreateState(seed);
		}

		private static uint NextUInt()
		{
			uint t = sState.s0 ^ (sState.s0 << 11);
			sState.s0 = sState.s1;
			sState.s1 = sState.s2;
			sState.s2 = sState.s3;
			sState.s3 = sState.s3 ^ (sState.s3 >> 19) ^ t ^ (t >> 8);
			return sState.s3;
		}

		// Uniform in [0, 1], both ends included.
		public static float value
		{
			get { return (NextUInt() & 0x7FFFFFu) / (float)0x7FFFFFu; }
		}

		// Both ends included.
		public static float Range(float minInclusive, float maxInclusive)
		{
			float t = value;
			return minInclusive + (maxInclusive - minInclusive) * t;
		}

		// The maximum is excluded; min is returned when both are equal.
		public static int Range(int minInclusive, int maxExclusive)
		{
			if (minInclusive < maxExclusive)
			{
				uint span = (uint)((long)maxExclusive - minInclusive);
				return (int)(minInclusive + NextUInt() % span);
			}
			if (minInclusive > maxExclusive)
			{
				uint span = (uint)((long)minInclusive - maxExclusive);
				return (int)(minInclusive - NextUInt() % span);
			}
			return minInclusive;
		}

		public static Vector2 insideUnitCircle
		{
			get
			{
				float angle = value * Mathf.PI * 2f;
				float radius = Mathf.Sqrt(value);
				return new Vector2(Mathf.Cos(angle) * radius, Mathf.Sin(angle) * radius);
			}
		}
	}
}
