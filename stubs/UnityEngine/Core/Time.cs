// Stand-in for the Unity engine's Time: clocks advanced by EngineLoop.StepFrame (simulated time, not the wall clock).
using System;

namespace UnityEngine
{
	public static class Time
	{
		// Clocks are kept in double precision, as the engine keeps them, and read as float.
		internal static double time_;
		internal static double fixed_time_;
		internal static bool in_fixed_step_;
		private static float delta_time_;
		private static double unscaled_time_;
		private static float unscaled_delta_time_;
		private static float smooth_delta_time_;
		private static float time_scale_ = 1f;
		private static float fixed_delta_time_ = 0.02f;
		// The engine's default Time.maximumDeltaTime: a long frame advances game time by a third of a second at most.
		private const float maximum_delta_time_ = 1f / 3f;
		private static int frame_count_;
		private static int capture_framerate_;

		internal static void BeginFrame(float delta_time)
		{
			if (capture_framerate_ > 0)
			{
				delta_time = 1f / capture_framerate_;
			}
			if (delta_time < 0f || float.IsNaN(delta_time))
			{
				delta_time = 0f;
			}
			unscaled_delta_time_ = delta_time;
			unscaled_time_ += delta_time;
			delta_time_ = Math.Min(delta_time, maximum_delta_time_) * time_scale_;
			time_ += delta_time_;
			smooth_delta_time_ = frame_count_ == 0 ? delta_time_ : smooth_delta_time_ + (delta_time_ - smooth_delta_time_) * 0.2f;
			frame_count_++;
		}

		// Inside FixedUpdate, time and deltaTime read the fixed clock, as in the engine.
		public static float time
		{
			get { return (float)(in_fixed_step_ ? fixed_time_ : time_); }
		}

		public static float deltaTime
		{
			get { return in_fixed_step_ ? fixed_delta_time_ : delta_time_; }
		}

		public static float unscaledTime
		{
			get { return (float)unscaled_time_; }
		}

		public static float unscaledDeltaTime
		{
			get { return unscaled_delta_time_; }
		}

		public static float fixedTime
		{
			get { return (float)fixed_time_; }
		}

		public static float fixedDeltaTime
		{
			get { return fixed_delta_time_; }
			set { fixed_delta_time_ = Math.Max(value, 0.0001f); }
		}

		public static float timeScale
		{
			get { return time_scale_; }
			set
			{
				if (value < 0f || float.IsNaN(value))
				{
					Debug.LogError("Time.timeScale is out of range. The value must be greater than or equal to 0.");
					return;
				}
				time_scale_ = value;
			}
		}

		// The stand-in has no wall clock of its own: real time is the unscaled time the frames were stepped by.
		public static float realtimeSinceStartup
		{
			get { return (float)unscaled_time_; }
		}

		public static float smoothDeltaTime
		{
			get { return smooth_delta_time_; }
		}

		public static int frameCount
		{
			get { return frame_count_; }
		}

		public static int renderedFrameCount
		{
			get { return frame_count_; }
		}

		public static int captureFramerate
		{
			get { return capture_framerate_; }
			set { capture_framerate_ = Math.Max(0, value); }
		}
	}
}
