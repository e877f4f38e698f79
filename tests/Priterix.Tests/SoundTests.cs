using System.Collections.Generic;
using UnityEngine;
using Valrarel.FMOD;
using Valrarel.Messaging;
using Priterix.Boot;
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

		// The home's morning plays the home's music; the Cave's level asks the music manager (through Hermes) for its music
		// and ambience; back home, the next morning plays the home's music again.
		[Fact]
		public void MusicChangesFromTheHomeToTheCaveAndBack()
		{
			BootScene scene = Engine.StartAtMorning();
			try
			{
				ValrarelSoundEmitter music = BootScene.Get<ValrarelSoundEmitter>(MusicManagerComponent.sSingleton, "sound_emitter_");
				Assert.True(Channel(music, 0).IsPlaying());
				Assert.Equal(FMODEvents.Musics.Home.Sad_Mood, Channel(music, 0).Event);

				GameFlowInterface.Scenes.Home.GoToMorta(Priterix.Player.PlayerCharacterEnum.FATHER, Priterix.Morta.MortaPlacesEnum.Cave);
				Engine.Frames(120);
				Assert.Equal(FMODEvents.Musics.Cave.Cave_Music, Channel(music, 0).Event);
				Assert.True(Channel(music, 0).IsPlaying());
				Assert.Equal(FMODEvents.Musics.Cave.Cave_Ambient, Channel(music, 1).Event);
				Assert.True(Channel(music, 1).IsPlaying());

				// The run ends in the session end window, whose home button (the accept key) goes home.
				GameFlowInterface.Scenes.GoToHome();
				Engine.Frames(60);
				Input.SetKey(KeyCode.E, true);
				Engine.Frames(2);
				Input.SetKey(KeyCode.E, false);
				Engine.Frames(300);
				Assert.Equal(FMODEvents.Musics.Home.Sad_Mood, Channel(music, 0).Event);
				Assert.True(Channel(music, 0).IsPlaying());
				Assert.False(Channel(music, 1).IsPlaying());
			}
			finally
			{
				Input.SetKey(KeyCode.E, false);
				Engine.Quit(scene);
			}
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
