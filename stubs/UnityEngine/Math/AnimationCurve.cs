// Stand-in for the Unity engine: AnimationCurve and Keyframe, evaluated by Hermite interpolation of the keys' tangents.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Unity's WrapMode also has Once and Clamp, both with value 1. This stub has neither, so those
	/// modes cannot be named against it.
	/// </summary>
	public enum WrapMode
	{
		Default = 0,
		Loop = 2,
		PingPong = 4,
		ClampForever = 8
	}

	/// <summary>
	/// Unity's Keyframe also carries tangent weights and a weighted mode. This stub keeps only
	/// time, value and the two tangents, and Interpolate never weights them.
	/// </summary>
	[Serializable]
	public struct Keyframe
	{
		public float time;
		public float value;
		public float inTangent;
		public float outTangent;

		public Keyframe(float time, float value)
		{
			this.time = time;
			this.value = value;
			inTangent = 0f;
			outTangent = 0f;
		}

		public Keyframe(float time, float value, float inTangent, float outTangent)
		{
			this.time = time;
			this.value = value;
			this.inTangent = inTangent;
			this.outTangent = outTangent;
		}
	}

	[Serializable]
	public class AnimationCurve : IEquatable<AnimationCurve>
	{
		private List<Keyframe> keys_ = new List<Keyframe>();
		/// <summary>
		/// Unity lets callers change these two fields through preWrapMode and postWrapMode. This
		/// stub has no such setters, so both stay ClampForever and Evaluate clamps outside the
		/// first and last key instead of looping or ping-ponging.
		/// </summary>
		private WrapMode pre_wrap_mode_ = WrapMode.ClampForever;
		private WrapMode post_wrap_mode_ = WrapMode.ClampForever;

		public AnimationCurve()
		{
		}

		public AnimationCurve(params Keyframe[] keys)
		{
			this.keys = keys;
		}

		public Keyframe[] keys
		{
			get { return keys_.ToArray(); }
			set
			{
				keys_ = new List<Keyframe>(value ?? new Keyframe[0]);
				SortKeys();
			}
		}

		public Keyframe this[int index] { get { return keys_[index]; } }

		public int length { get { return keys_.Count; } }

		private void SortKeys()
		{
			keys_.Sort((a, b) => a.time.CompareTo(b.time));
		}

		public float Evaluate(float time)
		{
			int count = keys_.Count;
			if (count == 0)
			{
				return 0f;
			}
			if (count == 1)
			{
				return keys_[0].value;
			}
			float start = keys_[0].time;
			float end = keys_[count - 1].time;
			if (time < start)
			{
				time = Wrap(time, start, end, pre_wrap_mode_);
			}
			else if (time > end)
			{
				time = Wrap(time, start, end, post_wrap_mode_);
			}
			if (time <= start)
			{
				return keys_[0].value;
			}
			if (time >= end)
			{
				return keys_[count - 1].value;
			}
			int segment = 0;
			while (segment < count - 2 && time >= keys_[segment + 1].time)
			{
				segment++;
			}
			return Interpolate(keys_[segment], keys_[segment + 1], time);
		}

		private static float Wrap(float time, float start, float end, WrapMode mode)
		{
			float span = end - start;
			if (span <= 0f)
			{
				return start;
			}
			switch (mode)
			{
				case WrapMode.Loop:
					return start + Mathf.Repeat(time - start, span);
				case WrapMode.PingPong:
					return start + Mathf.PingPong(time - start, span);
				default:
					return Mathf.Clamp(time, start, end);
			}
		}

		private static float Interpolate(Keyframe k0, Keyframe k1, float time)
		{
			float dt = k1.time - k0.time;
			if (dt <= 0f)
			{
				return k0.value;
			}
			if (float.IsInfinity(k0.outTangent) || float.IsInfinity(k1.inTangent))
			{
				return k0.value;
			}
			float t = (time - k0.time) / dt;
			float t2 = t * t;
			float t3 = t2 * t;
			float h00 = 2f * t3 - 3f * t2 + 1f;
			float h10 = t3 - 2f * t2 + t;
			float h01 = -2f * t3 + 3f * t2;
			float h11 = t3 - t2;
			return h00 * k0.value + h10 * dt * k0.outTangent + h01 * k1.value + h11 * dt * k1.inTangent;
		}

		public static AnimationCurve Constant(float timeStart, float timeEnd, float value)
		{
			return new AnimationCurve(new Keyframe(timeStart, value, 0f, 0f), new Keyframe(timeEnd, value, 0f, 0f));
		}

		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			if (timeStart == timeEnd)
			{
				return new AnimationCurve(new Keyframe(timeStart, valueStart));
			}
			float tangent = (valueEnd - valueStart) / (timeEnd - timeStart);
			return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, tangent), new Keyframe(timeEnd, valueEnd, tangent, 0f));
		}

		public bool Equals(AnimationCurve other)
		{
			if (ReferenceEquals(other, null))
			{
				return false;
			}
			if (ReferenceEquals(this, other))
			{
				return true;
			}
			if (keys_.Count != other.keys_.Count || pre_wrap_mode_ != other.pre_wrap_mode_ || post_wrap_mode_ != other.post_wrap_mode_)
			{
				return false;
			}
			for (int i = 0; i < keys_.Count; i++)
			{
				if (!keys_[i].Equals(other.keys_[i]))
				{
					return false;
				}
			}
			return true;
		}

		public override bool Equals(object other) { return Equals(other as AnimationCurve); }

		public override int GetHashCode()
		{
			int hash = 17;
			foreach (Keyframe key in keys_)
			{
				hash = hash * 31 + key.GetHashCode();
			}
			return hash;
		}
	}
}
