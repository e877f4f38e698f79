using UnityEngine;

namespace CinemaDirector
{
	/// <summary>
	/// A group of global tracks.
	/// </summary>
	[TrackGroup("Director Group", TimelineTrackGenre.GlobalTrack)]
	public sealed class DirectorGroup : TrackGroup
	{
	}
}
