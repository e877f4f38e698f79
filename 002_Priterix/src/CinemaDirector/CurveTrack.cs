/*
 * Drives curve clips from the cutscene timeline onto the actor of the enclosing actor track group.
 * UpdateTrack and SetTime both record the time and then sample every CinemaActorClipCurve child at
 * that absolute time, so normal playback and jumps produce the same pose. Stop resets those clips.
 * Items of other types returned by GetTimelineItems are skipped.
 */
using UnityEngine;

namespace CinemaDirector
{
	/// <summary>
	/// A Timeline tracked used for driving animations in Mecanim.
	/// </summary>
	[TimelineTrack("Curve Track", TimelineTrackGenre.ActorTrack, CutsceneItemGenre.CurveClipItem)]
	public class CurveTrack : TimelineTrack, IActorTrack
	{
		#region IActorTrack Implementation
		/// <summary>
		/// Retrieves the animated GameObject through the ActorTrackGroup.
		/// </summary>
		public Transform Actor
		{
			get
			{
				// The group is reached through TrackGroup. If it is not an ActorTrackGroup, an
				// error is logged with this track as context and null is returned, so callers must
				// cope with a missing actor.
				ActorTrackGroup actorGroup = this.TrackGroup as ActorTrackGroup;
				if( actorGroup == null )
				{
					Debug.LogError( "No ActorTrackGroup found on parent.", this );
					return null;
				}
				return actorGroup.Actor;
			}
		}
		#endregion

		#region TimelineTrack Implementation
		/// <summary>
		/// Samples any triggered TimelineItems for the specified seekTime.
		/// </summary>
		/// <param name="time">The time to update to.</param>
		/// <param name="deltaTime">The update steps taken since the last update.</param>
		public override void UpdateTrack( float time, float deltaTime )
		{
			elapsedTime = time;
			// deltaTime is not used here. Each clip is sampled at the absolute time, so the result
			// does not depend on the step size.
			foreach( TimelineItem item in GetTimelineItems() )
			{
				CinemaActorClipCurve clip = item as CinemaActorClipCurve;
				if( clip != null )
				{
                    clip.SampleTime(time);
				}
			}
		}

		/// <summary>
		/// Sets the tracks position in time.
		/// </summary>
		/// <param name="time">The time to update to.</param>
		public override void SetTime( float time )
		{
			elapsedTime = time;
            foreach (TimelineItem item in GetTimelineItems())
			{
				CinemaActorClipCurve clip = item as CinemaActorClipCurve;
				if( clip != null )
				{
                    clip.SampleTime(time);
				}
			}
		}

		/// <summary>
		/// Stops the track, resetting all curve clips.
		/// </summary>
		public override void Stop()
		{
            foreach (TimelineItem item in GetTimelineItems())
			{
				CinemaActorClipCurve clip = item as CinemaActorClipCurve;
				if( clip != null )
				{
					clip.Reset();
				}
			}
		}
		#endregion
	}
}
