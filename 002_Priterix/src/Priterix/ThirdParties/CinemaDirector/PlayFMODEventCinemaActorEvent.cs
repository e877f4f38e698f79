using UnityEngine;
using Valrarel.FMOD;
using CinemaDirector;

namespace Priterix.ThirdParties.CinemaDirector
{
	[CutsceneItem("Valrarel/FMOD", "Play event", CutsceneItemGenre.ActorItem)]
	public class PlayFMODEventCinemaActorEvent : CinemaActorEvent
	{
		#if UNITY_EDITOR
		#pragma warning disable 0414
		[UnityEngine.SerializeField]
		private int emitter_index_;
		
		[UnityEngine.SerializeField]
		private FMODEvent fmod_event_;
		
		[UnityEngine.SerializeField]
		private bool start_only_if_event_changed_;
		#pragma warning restore 0414
		#else
		[UnityEngine.SerializeField]
		private int emitter_index_;
		
		[UnityEngine.SerializeField]
		private FMODEvent fmod_event_;
		
		[UnityEngine.SerializeField]
		private bool start_only_if_event_changed_;
		#endif
		
		public PlayFMODEventCinemaActorEvent()
		{
		}
		
		public override void Trigger(GameObject Actor)
		{
			// This is to prevent playing sound when timeline in editor is moved around.
			if(Application.isPlaying == true)
			{
				ValrarelSoundEmitter emitter = Actor.GetComponentInChildren<ValrarelSoundEmitter>();
				
				if(emitter != null)
				{
					string event_path = fmod_event_.GetEventPath();
					if(string.IsNullOrEmpty(event_path) == true)
					{
						emitter.StopEmitter(emitter_index_);
					}
					else
					{
						emitter.Play(emitter_index_, event_path, start_only_if_event_changed_, null);
					}
				}
			}
		}
	}
}
