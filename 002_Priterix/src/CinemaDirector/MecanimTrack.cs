using UnityEngine;

namespace CinemaDirector
{
	/// <summary>
	/// A track that holds Mecanim clips to be played at specified times through a certain actor.
	/// </summary>
	[TimelineTrack("Mecanim Track", TimelineTrackGenre.CharacterTrack, CutsceneItemGenre.MecanimItem)]
	public class MecanimTrack : ActorItemTrack
	{
	}
}
