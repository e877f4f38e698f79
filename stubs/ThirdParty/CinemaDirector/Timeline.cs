// Stand-in for Cinema Director's timeline base classes (CinemaDirector tracks, items, events, actions, shots, attributes): each event fires once as the time passes it, each action gets its trigger, updates and end.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace CinemaDirector
{
	public enum TimelineTrackGenre
	{
		GenericTrack,
		GlobalTrack,
		ActorTrack,
		MultiActorTrack,
		CharacterTrack,
	}

	public enum CutsceneItemGenre
	{
		GenericItem,
		GlobalItem,
		ActorItem,
		MecanimItem,
		AudioClipItem,
		CameraShot,
		CurveClipItem,
		MultiActorCurveClipItem,
		TransformItem,
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class TimelineTrackAttribute : Attribute
	{
		private readonly string label;
		private readonly TimelineTrackGenre[] trackGenres;
		private readonly CutsceneItemGenre[] itemGenres;

		public TimelineTrackAttribute(string label, TimelineTrackGenre trackGenre, params CutsceneItemGenre[] allowedItemGenres)
		{
			this.label = label;
			trackGenres = new[] { trackGenre };
			itemGenres = (CutsceneItemGenre[])allowedItemGenres.Clone();
		}

		public string Label
		{
			get { return label; }
		}

		public TimelineTrackGenre[] TrackGenres
		{
			get { return (TimelineTrackGenre[])trackGenres.Clone(); }
		}

		public CutsceneItemGenre[] AllowedItemGenres
		{
			get { return (CutsceneItemGenre[])itemGenres.Clone(); }
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class CutsceneItemAttribute : Attribute
	{
		private readonly string category;
		private readonly string label;
		private readonly CutsceneItemGenre[] genres;

		public CutsceneItemAttribute(string category, string label, params CutsceneItemGenre[] genres)
		{
			this.category = category;
			this.label = label;
			this.genres = (CutsceneItemGenre[])genres.Clone();
		}

		public string Category
		{
			get { return category; }
		}

		public string Label
		{
			get { return label; }
		}

		public CutsceneItemGenre[] Genres
		{
			get { return (CutsceneItemGenre[])genres.Clone(); }
		}
	}

	public interface IActorTrack
	{
		Transform Actor { get; }
	}

	public abstract class TimelineTrack : MonoBehaviour
	{
		protected float elapsedTime;

		public TrackGroup TrackGroup
		{
			get { return transform.parent != null ? transform.parent.GetComponent<TrackGroup>() : null; }
		}

		public Cutscene Cutscene
		{
			get { return GetComponentInParent<Cutscene>(); }
		}

		public virtual TimelineItem[] TimelineItems
		{
			get { return GetComponentsInChildren<TimelineItem>(); }
		}

		// The items in the order of their fire times.
		public TimelineItem[] GetTimelineItems()
		{
			return TimelineItems.OrderBy(item => item.Firetime).ToArray();
		}

		public virtual void Initialize()
		{
			elapsedTime = 0f;
			TimelineItem[] items = GetTimelineItems();
			for (int i = 0; i < items.Length; ++i)
			{
				items[i].ResetPlayback();
				items[i].Initialize();
			}
		}

		public virtual void UpdateTrack(float time, float deltaTime)
		{
			elapsedTime = time;
			int jump = JumpCount;
			TimelineItem[] items = GetTimelineItems();
			for (int i = 0; i < items.Length && jump == JumpCount; ++i)
			{
				items[i].Advance(this, time, deltaTime);
			}
		}

		public virtual void SetTime(float time)
		{
			elapsedTime = time;
			int jump = JumpCount;
			TimelineItem[] items = GetTimelineItems();
			for (int i = 0; i < items.Length && jump == JumpCount; ++i)
			{
				items[i].JumpTo(this, time);
			}
		}

		public virtual void Stop()
		{
			elapsedTime = 0f;
			TimelineItem[] items = GetTimelineItems();
			for (int i = 0; i < items.Length; ++i)
			{
				items[i].StopPlayback(this);
				items[i].Stop();
			}
		}

		internal int JumpCount
		{
			get
			{
				Cutscene cutscene = Cutscene;
				return cutscene != null ? cutscene.JumpCount : 0;
			}
		}

		// The actors the items of this track act on: the track's own actor, else the group's Actor or Actors.
		internal List<GameObject> ResolveActors()
		{
			List<GameObject> actors = new List<GameObject>();
			IActorTrack actor_track = this as IActorTrack;
			Transform own_actor = actor_track != null ? actor_track.Actor : null;
			if (own_actor != null)
			{
				actors.Add(own_actor.gameObject);
				return actors;
			}
			foreach (Transform actor in GroupActors(TrackGroup))
			{
				if (actor != null)
				{
					actors.Add(actor.gameObject);
				}
			}
			return actors;
		}

		// The actor track groups are the project's own classes: their Actor / Actors properties are read by name.
		internal static Transform GroupActor(TrackGroup group)
		{
			if (group == null)
			{
				return null;
			}
			System.Reflection.PropertyInfo property = group.GetType().GetProperty("Actor", typeof(Transform));
			return property != null ? (Transform)property.GetValue(group) : null;
		}

		internal static IEnumerable<Transform> GroupActors(TrackGroup group)
		{
			Transform single = GroupActor(group);
			if (single != null)
			{
				return new[] { single };
			}
			if (group != null)
			{
				System.Reflection.PropertyInfo property = group.GetType().GetProperty("Actors");
				IEnumerable list = property != null ? property.GetValue(group) as IEnumerable : null;
				if (list != null)
				{
					return list.OfType<Transform>().ToList();
				}
			}
			return new Transform[0];
		}
	}

	public class ActorItemTrack : TimelineTrack, IActorTrack
	{
		public Transform Actor
		{
			get { return GroupActor(TrackGroup); }
		}
	}

	public class AudioTrack : TimelineTrack
	{
	}

	public abstract class TimelineItem : MonoBehaviour
	{
		[SerializeField]
		protected float firetime;

		private bool fired;

		public float Firetime
		{
			get { return firetime; }
			set { firetime = value; }
		}

		public TimelineTrack TimelineTrack
		{
			get { return transform.parent != null ? transform.parent.GetComponent<TimelineTrack>() : null; }
		}

		public Cutscene Cutscene
		{
			get { return GetComponentInParent<Cutscene>(); }
		}

		public virtual void Initialize()
		{
		}

		public virtual void Stop()
		{
		}

		internal virtual void ResetPlayback()
		{
			fired = false;
		}

		// An event fires once when the time reaches it.
		internal virtual void Advance(TimelineTrack track, float time, float deltaTime)
		{
			if (!fired && time >= firetime)
			{
				fired = true;
				OnTrigger(track);
			}
		}

		// A jump back to or before the event undoes it, so it fires again when the time reaches it; a jump past it fires it.
		internal virtual void JumpTo(TimelineTrack track, float time)
		{
			if (fired && time <= firetime)
			{
				fired = false;
				OnReverse(track);
			}
			else if (!fired && time > firetime)
			{
				fired = true;
				OnTrigger(track);
			}
		}

		internal virtual void StopPlayback(TimelineTrack track)
		{
			fired = false;
		}

		internal virtual void OnTrigger(TimelineTrack track)
		{
		}

		internal virtual void OnReverse(TimelineTrack track)
		{
		}
	}

	public abstract class TimelineAction : TimelineItem
	{
		private enum Phase
		{
			Before,
			Running,
			After,
		}

		[SerializeField]
		protected float duration;

		private Phase phase;

		public float Duration
		{
			get { return duration; }
			set { duration = value; }
		}

		public float EndTime
		{
			get { return firetime + duration; }
		}

		internal override void ResetPlayback()
		{
			phase = Phase.Before;
		}

		internal override void Advance(TimelineTrack track, float time, float deltaTime)
		{
			int jump = track.JumpCount;
			if (phase == Phase.Before && time >= firetime)
			{
				phase = Phase.Running;
				OnTrigger(track);
				if (jump != track.JumpCount)
				{
					return;
				}
			}
			if (phase == Phase.Running)
			{
				if (time >= EndTime)
				{
					phase = Phase.After;
					OnEnd(track);
				}
				else
				{
					OnUpdate(track, time, deltaTime);
				}
			}
		}

		internal override void JumpTo(TimelineTrack track, float time)
		{
			int jump = track.JumpCount;
			bool before = time < firetime;
			bool after = time >= EndTime;
			if (phase == Phase.After && !after)
			{
				phase = Phase.Running;
				OnReverseEnd(track);
				if (jump != track.JumpCount)
				{
					return;
				}
			}
			if (phase == Phase.Running && before)
			{
				phase = Phase.Before;
				OnReverseTrigger(track);
				return;
			}
			if (phase == Phase.Before && !before)
			{
				phase = Phase.Running;
				OnTrigger(track);
				if (jump != track.JumpCount)
				{
					return;
				}
			}
			if (phase == Phase.Running)
			{
				if (after)
				{
					phase = Phase.After;
					OnEnd(track);
				}
				else
				{
					OnSetTime(track, time);
				}
			}
		}

		internal override void StopPlayback(TimelineTrack track)
		{
			if (phase == Phase.Running)
			{
				OnStop(track);
			}
			phase = Phase.Before;
		}

		internal virtual void OnUpdate(TimelineTrack track, float time, float deltaTime)
		{
		}

		internal virtual void OnEnd(TimelineTrack track)
		{
		}

		internal virtual void OnReverseTrigger(TimelineTrack track)
		{
		}

		internal virtual void OnReverseEnd(TimelineTrack track)
		{
		}

		internal virtual void OnSetTime(TimelineTrack track, float time)
		{
		}

		internal virtual void OnStop(TimelineTrack track)
		{
		}
	}

	public abstract class CinemaActorEvent : TimelineItem
	{
		public abstract void Trigger(GameObject Actor);

		public virtual void Reverse(GameObject Actor)
		{
		}

		internal override void OnTrigger(TimelineTrack track)
		{
			foreach (GameObject actor in track.ResolveActors())
			{
				Trigger(actor);
			}
		}

		internal override void OnReverse(TimelineTrack track)
		{
			foreach (GameObject actor in track.ResolveActors())
			{
				Reverse(actor);
			}
		}
	}

	public abstract class CinemaActorAction : TimelineAction
	{
		public abstract void Trigger(GameObject Actor);

		public virtual void UpdateTime(GameObject Actor, float time, float deltaTime)
		{
		}

		public abstract void End(GameObject Actor);

		public virtual void ReverseTrigger(GameObject Actor)
		{
		}

		public virtual void ReverseEnd(GameObject Actor)
		{
		}

		public virtual void SetTime(GameObject Actor, float time, float deltaTime)
		{
		}

		public virtual void Stop(GameObject Actor)
		{
		}

		internal override void OnTrigger(TimelineTrack track)
		{
			foreach (GameObject actor in track.ResolveActors())
			{
				Trigger(actor);
			}
		}

		internal override void OnUpdate(TimelineTrack track, float time, float deltaTime)
		{
			foreach (GameObject actor in track.ResolveActors())
			{
				UpdateTime(actor, time, deltaTime);
			}
		}

		internal override void OnEnd(TimelineTrack track)
		{
			foreach (GameObject actor in track.ResolveActors())
			{
				End(actor);
			}
		}

		internal override void OnReverseTrigger(TimelineTrack track)
		{
			foreach (GameObject actor in track.ResolveActors())
			{
				ReverseTrigger(actor);
			}
		}

		internal override void OnReverseEnd(TimelineTrack track)
		{
			foreach (GameObject actor in track.ResolveActors())
			{
				ReverseEnd(actor);
			}
		}

		internal override void OnSetTime(TimelineTrack track, float time)
		{
			foreach (GameObject actor in track.ResolveActors())
			{
				SetTime(actor, time, 0f);
			}
		}

		internal override void OnStop(TimelineTrack track)
		{
			foreach (GameObject actor in track.ResolveActors())
			{
				Stop(actor);
			}
		}
	}

	public abstract class CinemaGlobalEvent : TimelineItem
	{
		public abstract void Trigger();

		public virtual void Reverse()
		{
		}

		internal override void OnTrigger(TimelineTrack track)
		{
			Trigger();
		}

		internal override void OnReverse(TimelineTrack track)
		{
			Reverse();
		}
	}

	public abstract class CinemaGlobalAction : TimelineAction
	{
		public abstract void Trigger();

		public virtual void UpdateTime(float time, float deltaTime)
		{
		}

		public abstract void End();

		public virtual void ReverseTrigger()
		{
		}

		public virtual void ReverseEnd()
		{
		}

		public virtual void SetTime(float time, float deltaTime)
		{
		}

		internal override void OnTrigger(TimelineTrack track)
		{
			Trigger();
		}

		internal override void OnUpdate(TimelineTrack track, float time, float deltaTime)
		{
			UpdateTime(time, deltaTime);
		}

		internal override void OnEnd(TimelineTrack track)
		{
			End();
		}

		internal override void OnReverseTrigger(TimelineTrack track)
		{
			ReverseTrigger();
		}

		internal override void OnReverseEnd(TimelineTrack track)
		{
			ReverseEnd();
		}

		internal override void OnSetTime(TimelineTrack track, float time)
		{
			SetTime(time, 0f);
		}
	}

	// A camera shot of a shot track: its camera is on from its cut time for its duration.
	public class CinemaShot : TimelineAction
	{
		public Camera shotCamera;

		public float CutTime
		{
			get { return Firetime; }
			set { Firetime = value; }
		}

		public void Trigger()
		{
			if (shotCamera != null)
			{
				shotCamera.enabled = true;
			}
		}

		public void End()
		{
			if (shotCamera != null)
			{
				shotCamera.enabled = false;
			}
		}
	}
}
