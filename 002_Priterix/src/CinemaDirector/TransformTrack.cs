using UnityEngine;

namespace CinemaDirector
{
	/// <summary>
	/// A track that holds transform items to be played at specific times on this actor.
	/// </summary>
	[TimelineTrack("Transform Track", TimelineTrackGenre.CharacterTrack, CutsceneItemGenre.TransformItem)]
	public class TransformTrack : ActorItemTrack
	{
	}
}
