using System.Collections.Generic;
using UnityEngine;
using Valrarel.FMOD;
using Valrarel.Messaging;
using Priterix.GameManager;
using Priterix.King;
using Xunit;

namespace Priterix.Tests
{
	public class SoundTests
	{
		// A sound emitter with its FMOD event emitters on one object, as the scenes hold it.
		static ValrarelSoundEmitter MakeEmitter(string name, int count)
		{
			GameObject holder = new GameObject(name);
			for (int i = 0; i < count; ++i)
			{
				holder.AddComponent<FMODUnity.StudioEventEmitter>();
			}
			return holder.AddComponent<ValrarelSoundEmitter>();
		}

		static FMODUnity.StudioEventEmitter Channel(ValrarelSoundEmitter emitter, int index)
		{
			return emitter.GetComponents<FMODUnity.StudioEventEmitter>()[index];
		}

		[Fact]
		public void MusicManagerPlaysAndStopsTheLevelMusicAskedThroughHermes()
		{
			Engine.NewScene();
			GameObject managers = new GameObject("Managers");
			managers.AddComponent<Hermes>();
			// The game manager is only there for its clearing event: its own start is another job's.
			managers.AddComponent<GameManagerComponent>().enabled = false;
			ValrarelSoundEmitter emitter = MakeEmitter("Music", 4);
			Engine.Fill(managers.AddComponent<MusicManagerComponent>(), "sound_emitter_", emitter);
			Engine.Frames(1);

			// What MusicMatrixPassDataLoader sends when a level starts.
			Hermes.sSingleton.DeliverMessage(new HermesMessage(ConstValues.Messaging.MusicManager.kName,
				new object[] { ConstValues.Messaging.MusicManager.kPlayMusic, (int)MusicManagerComponent.MusicChannel.Level, "event:/Music/Forest", false }));
			Engine.Frames(2);
			Assert.True(Channel(emitter, 0).IsPlaying());
			Assert.Equal("event:/Music/Forest", Channel(emitter, 0).Event);
			Assert.False(Channel(emitter, 1).IsPlaying());

			HermesMessage stop = new HermesMessage(ConstValues.Messaging.MusicManager.kName,
				new object[] { ConstValues.Messaging.MusicManager.kStop, (int)MusicManagerComponent.MusicChannel.Level });
			Hermes.sSingleton.DeliverMessage(stop);
			Assert.False(Channel(emitter, 0).IsPlaying());
			Assert.Equal("event:/Music/Forest", stop.pResult);
		}

		[Fact]
		public void EmitterRestartsTheSameEventOnlyWhenAskedTo()
		{
			Engine.NewScene();
			ValrarelSoundEmitter emitter = MakeEmitter("Sfx", 2);
			List<bool> stopped = new List<bool>();
			FMODEventStoppedDelegate on_stopped = (sender, index, path, is_aborted) => stopped.Add(is_aborted);

			emitter.Play(1, "event:/Sfx/Wind", true, on_stopped);
			emitter.Play(1, "event:/Sfx/Wind", true);
			Assert.Empty(stopped);
			Assert.True(Channel(emitter, 1).IsPlaying());

			emitter.Play(1, "event:/Sfx/Wind", false);
			Assert.Equal(new[] { true }, stopped);
			Assert.True(Channel(emitter, 1).IsPlaying());

			// A channel the emitter doesn't have plays nothing; stopping an idle one names no event.
			Assert.Null(emitter.Play(5, "event:/Sfx/Wind"));
			Assert.Null(emitter.StopEmitter(0));
		}

		[Fact]
		public void EventHandlerPlaysItsAssetOnChannelZero()
		{
			Engine.NewScene();
			ValrarelSoundEmitter emitter = MakeEmitter("Door", 1);
			FMODEventHandlerComponent handler = emitter.gameObject.AddComponent<FMODEventHandlerComponent>();
			Engine.Fill(handler, "sound_emitter_", emitter);
			FMODAsset asset = ScriptableObject.CreateInstance<FMODAsset>();
			asset.path = "event:/Sfx/Door";

			handler.PlayFMODEvent_Channel0_AlwaysStart(asset);
			Engine.Frames(1);
			Assert.True(Channel(emitter, 0).IsPlaying());
			Assert.Equal("event:/Sfx/Door", Channel(emitter, 0).Event);
		}
	}
}
