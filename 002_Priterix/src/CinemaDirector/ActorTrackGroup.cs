/*
 * Track group that binds its actor tracks to one serialized Transform. Child tracks read Actor
 * from here to find what they animate or follow.
 */
using UnityEngine;

namespace CinemaDirector
{	
	/// <summary>
	/// A Track Group for working with other actors.
	/// </summary>
	[TrackGroup("Actor Track Group", TimelineTrackGenre.ActorTrack)]
	public class ActorTrackGroup : TrackGroup
	{	
		#region Variables
		[SerializeField]
		private Transform actor;
		#endregion

		#region Public Properties
		/// <summary>
		/// Gets the actor.
		/// </summary>
		public Transform Actor
		{
			get
			{
				return actor;
			}
			set
			{
				actor = value;
			}
		}
		#endregion
	}
}
