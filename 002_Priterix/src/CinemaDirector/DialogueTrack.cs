/*
 * Audio track that follows a speaker. Before each audio update it moves its own transform to a
 * serialized anchor or, when there is none, to the actor of the parent ActorTrackGroup. It
 * repositions once on Initialize and again on every UpdateTrack, always before the base AudioTrack
 * update runs.
 */
using UnityEngine;

namespace CinemaDirector
{
	[TimelineTrack("Dialogue Track", TimelineTrackGenre.CharacterTrack, CutsceneItemGenre.AudioClipItem)]
	public class DialogueTrack : AudioTrack, IActorTrack
	{
		#region IActorTrack Implementation
		/// <summary>
		/// Retrieves the actor through the ActorTrackGroup.
		/// </summary>
		public Transform Actor
		{
			get
			{
				// Only the immediate parent's components are checked. When no ActorTrackGroup is
				// found, null is returned without logging.
				ActorTrackGroup atg = this.transform.parent.GetComponent<ActorTrackGroup>();
			
				if( atg == null )
				{
					return null;
				}
				return atg.Actor;
			}
		}
		#endregion

		#region TimelineTrack Implementation
		/// <summary>
		/// Optional. When set, it takes priority over the actor as the position source.
		/// </summary>
		[SerializeField]
		private Transform anchor;

		public override void Initialize()
		{
			base.Initialize();
			setTransform();
		}

		/// <summary>
		/// Sets the position of the track to the position of the anchor or the animated character if any,
		/// then updates the audio track.
		/// </summary>
		/// <param name="time">Time.</param>
		/// <param name="deltaTime">Delta time.</param>
		public override void UpdateTrack( float time, float deltaTime )
		{
			setTransform();
			base.UpdateTrack( time, deltaTime );
		}

		/// <summary>
		/// Sets the position of the track to the position 
		/// of the anchor or the animated character if any.
		/// </summary>
		void setTransform()
		{
			if (anchor != null)
			{
				transform.position = anchor.position;
			}
			else
			{
				if (Actor != null)
				{
					transform.position = Actor.transform.position;
				}
			}
		}
		#endregion
	}
}
