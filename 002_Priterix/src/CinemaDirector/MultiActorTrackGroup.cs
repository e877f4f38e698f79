/*
 * Track group that holds a serialized list of actor Transforms for tracks that work on several
 * actors.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CinemaDirector
{
	/// <summary>
	/// A multi actor tracking group for tracks that work on multiple actors.
	/// </summary>
	[TrackGroup("MultiActor Track Group", TimelineTrackGenre.MultiActorTrack)]
	public class MultiActorTrackGroup : TrackGroup
	{	
		#region Variables
		[SerializeField]
		private List<Transform> actors = new List<Transform>();
		#endregion

		#region TrackGroup Implementation
		/// <value>
		/// Gets the list of affected actors.
		/// </value>
		public List<Transform> Actors
		{
			get
			{
				return actors;
			}
			// The setter replaces the list reference itself. The getter returns the stored list,
			// so edits made through Actors change the group's own list.
			set
			{
				actors = value;
			}
		}
		#endregion
	}
}
