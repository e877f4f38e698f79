/*
 * Attribute that labels a TrackGroup class and lists the track genres it may hold. The constructor
 * copies the params array into a private list, and AllowedTrackGenres returns a new array copy on
 * each read, so callers cannot change the stored genres.
 */
using System;
using System.Collections.Generic;

namespace CinemaDirector
{
	/// <summary>
	/// Marks a TrackGroup class with its label and the track genres it may hold.
	/// </summary>
	[AttributeUsage( AttributeTargets.Class )]
	public class TrackGroupAttribute : Attribute
	{
		#region Variables
		/// <summary>
		/// Group label.
		/// </summary>
		string label;
		/// <summary>
		/// List of allowed tracks.
		/// </summary>
		List<TimelineTrackGenre> trackGenres = new List<TimelineTrackGenre>();
		#endregion

		#region Public Properities

		/// <summary>
		/// Creates a Track group attribute.
		/// </summary>
		/// <param name="label">The Label shown in the inspector.</param>
		/// <param name="TrackGenres">The track genres that this Track group hold.</param>
		public TrackGroupAttribute( string label, params TimelineTrackGenre[] TrackGenres )
		{
			this.label = label;
			// Passing no genres leaves the list empty, so AllowedTrackGenres then returns an empty
			// array.
			trackGenres.AddRange( TrackGenres );
		}

		/// <summary>
		/// Gets the Track group label for display.
		/// </summary>
		/// <value>The label.</value>
		public string Label
		{
			get
			{
				return label;
			}
		}

		/// <value>Construct a list of track genres that this group is allowed to hold.</value>
		public TimelineTrackGenre[] AllowedTrackGenres
		{
			get
			{
				return trackGenres.ToArray();
			}
		}
		#endregion
	}
}
