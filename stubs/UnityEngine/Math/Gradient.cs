// Stand-in for the Unity engine: Gradient with its colour and alpha keys, evaluated by blending (or stepping) between keys.
using System;

namespace UnityEngine
{
	public enum GradientMode
	{
		Blend = 0,
		Fixed = 1
	}

	[Serializable]
	public struct GradientColorKey
	{
		public Color color;
		public float time;

		public GradientColorKey(Color col, float time)
		{
			color = col;
			this.time = time;
		}
	}

	[Serializable]
	public struct GradientAlphaKey
	{
		public float alpha;
		public float time;

		public GradientAlphaKey(float alpha, float time)
		{
			this.alpha = alpha;
			this.time = time;
		}
	}

	[Serializable]
	public class Gradient
	{
		private GradientColorKey[] color_keys_ = { new GradientColorKey(Color.white, 0f), new GradientColorKey(Color.white, 1f) };
		private GradientAlphaKey[] alpha_keys_ = { new GradientAlphaKey(1f, 0f), new GradientAlphaKey(1f, 1f) };

		public GradientMode mode { get; set; }

		public GradientColorKey[] colorKeys
		{
			get { return (GradientColorKey[])color_keys_.Clone(); }
			set
			{
				color_keys_ = (GradientColorKey[])value.Clone();
				Array.Sort(color_keys_, (a, b) => a.time.CompareTo(b.time));
			}
		}

		public GradientAlphaKey[] alphaKeys
		{
			get { return (GradientAlphaKey[])alpha_keys_.Clone(); }
			set
			{
				alpha_keys_ = (GradientAlphaKey[])value.Clone();
				Array.Sort(alpha_keys_, (a, b) => a.time.CompareTo(b.time));
			}
		}

		public void SetKeys(GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys)
		{
			this.colorKeys = colorKeys;
			this.alphaKeys = alphaKeys;
		}

		public Color Evaluate(float time)
		{
			Color color = EvaluateColor(time);
			color.a = EvaluateAlpha(time);
			return color;
		}

		private Color EvaluateColor(float time)
		{
			if (color_keys_.Length == 0)
			{
				return Color.white;
			}
			if (time <= color_keys_[0].time)
			{
				return color_keys_[0].color;
			}
			for (int i = 1; i < color_keys_.Length; i++)
			{
				if (time <= color_keys_[i].time)
				{
					GradientColorKey from = color_keys_[i - 1];
					GradientColorKey to = color_keys_[i];
					if (mode == GradientMode.Fixed)
					{
						return to.color;
					}
					return Color.Lerp(from.color, to.color, Mathf.InverseLerp(from.time, to.time, time));
				}
			}
			return color_keys_[color_keys_.Length - 1].color;
		}

		private float EvaluateAlpha(float time)
		{
			if (alpha_keys_.Length == 0)
			{
				return 1f;
			}
			if (time <= alpha_keys_[0].time)
			{
				return alpha_keys_[0].alpha;
			}
			for (int i = 1; i < alpha_keys_.Length; i++)
			{
				if (time <= alpha_keys_[i].time)
				{
					GradientAlphaKey from = alpha_keys_[i - 1];
					GradientAlphaKey to = alpha_keys_[i];
					if (mode == GradientMode.Fixed)
					{
						return to.alpha;
					}
					return Mathf.Lerp(from.alpha, to.alpha, Mathf.InverseLerp(from.time, to.time, time));
				}
			}
			return alpha_keys_[alpha_keys_.Length - 1].alpha;
		}
	}
}
