/*
 * Drives multi-actor curve clips that are child components of this track. Initialize prepares each
 * clip, UpdateTrack samples each one at the absolute timeline time, and Stop reverts them. Every
 * call queries the children again through TimelineItems.
 */
using UnityEngine;

namespace CinemaDirector
{
	/// <summary>
	/// A Timeline track used for driving curve clips on multiple actors.
	/// </summary>
	[TimelineTrack("Curve Track", TimelineTrackGenre.MultiActorTrack, CutsceneItemGenre.MultiActorCurveClipItem)]
	public class MultiCurveTrack : TimelineTrack, IActorTrack
	{
		#region Public Properties
		/// <summary>
		/// Gets the multi actor curve clips of this track.
		/// </summary>
		public override TimelineItem[] TimelineItems
		{
			get
			{
				// The clips are returned as base-type items, so the loops below can iterate them
				// as CinemaMultiActorCurveClip directly.
				return GetComponentsInChildren<CinemaMultiActorCurveClip>();
			}
		}
		#endregion

		#region IActorTrack Implementation
		/// <summary>
		/// Retrieves the actor through the ActorTrackGroup.
		/// </summary>
		public Transform Actor
		{
			get
			{
				// Only the immediate parent's components are checked. When no ActorTrackGroup is
				// there, null is returned without logging.
				ActorTrackGroup actorGroup = this.transform.parent.GetComponent<ActorTrackGroup>();          
				if( actorGroup == null )
				{
					return null;
				}
				return actorGroup.Actor;
			}
		}
		#endregion

		#region TimelineTrack Implementation
		/// <summary>
		/// Initializes all curve clips.
		/// </summary>
		public override void Initialize()
		{
			foreach( CinemaMultiActorCurveClip clip in this.TimelineItems )
			{
				clip.Initialize();
			}
		}

		/// <summary>
		/// Samples all curve clips for the specified time.
		/// </summary>
		public override void UpdateTrack( float time, float deltaTime )
		{
			elapsedTime = time;

			foreach( CinemaMultiActorCurveClip clip in this.TimelineItems )
			{
				clip.SampleTime( time );
			}
		}

		/// <summary>
		/// Reverts all curve clips.
		/// </summary>
		public override void Stop()
		{
			foreach( CinemaMultiActorCurveClip clip in this.TimelineItems )
			{
				clip.Revert();
			}
		}
		#endregion
	}
}
