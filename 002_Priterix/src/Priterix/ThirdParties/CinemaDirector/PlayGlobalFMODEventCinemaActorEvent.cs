using UnityEngine;
using Valrarel.FMOD;
using Valrarel.Messaging;
using CinemaDirector;

namespace Priterix.ThirdParties.CinemaDirector
{
	[CutsceneItem("Valrarel/FMOD", "Play global event", CutsceneItemGenre.ActorItem)]
	public class PlayGlobalFMODEventCinemaActorEvent : CinemaActorEvent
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
		
		public PlayGlobalFMODEventCinemaActorEvent()
		{
		}
		
		public override void Trigger(GameObject Actor)
		{
			// This is to prevent playing sound when timeline in editor is moved around.
			if(Application.isPlaying == true)
			{
				if(string.IsNullOrEmpty(fmod_event_.GetEventPath()) == true)
				{
					Hermes.sSingleton.DeliverMessage(new HermesMessage(
						"MusicManager",
						2,
						this.emitter_index_
						));
				}
				else
				{
					Hermes.sSingleton.DeliverMessage(new HermesMessage(
						"MusicManager",
						1,
						this.emitter_index_,
						this.fmod_event_.GetEventPath(),
						this.start_only_if_event_changed_
						));
				}
			}
		}
	}
}
