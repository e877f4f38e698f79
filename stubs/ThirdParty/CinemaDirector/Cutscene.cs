// Stand-in for Cinema Director's cutscene player (CinemaDirector.Cutscene, TrackGroup, CutsceneEventArgs): plays on the engine's frames, fires each timeline item in time, raises CutsceneFinished at its duration.
using System;
using UnityEngine;

namespace CinemaDirector
{
	public class CutsceneEventArgs : EventArgs
	{
	}

	public delegate void CutsceneHandler(object sender, CutsceneEventArgs e);

	public class Cutscene : MonoBehaviour
	{
		public enum CutsceneState
		{
			Inactive,
			Playing,
			PreviewPlaying,
			Scrubbing,
			Paused,
		}

		[SerializeField]
		private float duration = 30f;

		private float runningTime;
		private CutsceneState state = CutsceneState.Inactive;
		private bool initialized;

		// Counts jumps of the running time, so an update pass stops once an item has moved the time.
		internal int JumpCount { get; private set; }

		public event CutsceneHandler CutsceneFinished;

		public float Duration
		{
			get { return duration; }
			set { duration = value; }
		}

		public float RunningTime
		{
			get { return runningTime; }
			set { SetRunningTime(value); }
		}

		public CutsceneState State
		{
			get { return state; }
		}

		private TrackGroup[] TrackGroups
		{
			get { return GetComponentsInChildren<TrackGroup>(); }
		}

		public void Play()
		{
			if (state == CutsceneState.Inactive)
			{
				EnsureInitialized();
				state = CutsceneState.Playing;
			}
			else if (state == CutsceneState.Paused)
			{
				state = CutsceneState.Playing;
			}
		}

		public void Pause()
		{
			if (state == CutsceneState.Playing)
			{
				state = CutsceneState.Paused;
			}
		}

		public void Stop()
		{
			JumpCount++;
			state = CutsceneState.Inactive;
			runningTime = 0f;
			initialized = false;
			TrackGroup[] groups = TrackGroups;
			for (int i = 0; i < groups.Length; ++i)
			{
				groups[i].Stop();
			}
		}

		public void SetRunningTime(float time)
		{
			EnsureInitialized();
			int jump = ++JumpCount;
			runningTime = Math.Clamp(time, 0f, duration);
			TrackGroup[] groups = TrackGroups;
			for (int i = 0; i < groups.Length && jump == JumpCount; ++i)
			{
				groups[i].SetRunningTime(runningTime);
			}
		}

		private void EnsureInitialized()
		{
			if (initialized)
			{
				return;
			}
			initialized = true;
			TrackGroup[] groups = TrackGroups;
			for (int i = 0; i < groups.Length; ++i)
			{
				groups[i].Initialize();
			}
		}

		private void Update()
		{
			if (state == CutsceneState.Playing)
			{
				UpdateCutscene(UnityEngine.Time.deltaTime);
			}
		}

		private void UpdateCutscene(float deltaTime)
		{
			int jump = JumpCount;
			runningTime = Math.Min(runningTime + deltaTime, duration);
			TrackGroup[] groups = TrackGroups;
			for (int i = 0; i < groups.Length && jump == JumpCount; ++i)
			{
				groups[i].UpdateTrackGroup(runningTime, deltaTime);
			}
			if (jump == JumpCount && state == CutsceneState.Playing && runningTime >= duration)
			{
				Stop();
				if (CutsceneFinished != null)
				{
					CutsceneFinished(this, new CutsceneEventArgs());
				}
			}
		}
	}

	public class TrackGroup : MonoBehaviour
	{
		public Cutscene Cutscene
		{
			get { return GetComponentInParent<Cutscene>(); }
		}

		public TimelineTrack[] GetTracks()
		{
			return GetComponentsInChildren<TimelineTrack>();
		}

		public virtual void Initialize()
		{
			TimelineTrack[] tracks = GetTracks();
			for (int i = 0; i < tracks.Length; ++i)
			{
				tracks[i].Initialize();
			}
		}

		public virtual void UpdateTrackGroup(float time, float deltaTime)
		{
			Cutscene cutscene = Cutscene;
			int jump = cutscene != null ? cutscene.JumpCount : 0;
			TimelineTrack[] tracks = GetTracks();
			for (int i = 0; i < tracks.Length && (cutscene == null || jump == cutscene.JumpCount); ++i)
			{
				tracks[i].UpdateTrack(time, deltaTime);
			}
		}

		public virtual void SetRunningTime(float time)
		{
			Cutscene cutscene = Cutscene;
			int jump = cutscene != null ? cutscene.JumpCount : 0;
			TimelineTrack[] tracks = GetTracks();
			for (int i = 0; i < tracks.Length && (cutscene == null || jump == cutscene.JumpCount); ++i)
			{
				tracks[i].SetTime(time);
			}
		}

		public virtual void Stop()
		{
			TimelineTrack[] tracks = GetTracks();
			for (int i = 0; i < tracks.Length; ++i)
			{
				tracks[i].Stop();
			}
		}
	}
}
