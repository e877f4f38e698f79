using System.Collections.Generic;
using UnityEngine;
using Priterix.Boot;
using Priterix.Effect;
using Priterix.GameManager;
using Priterix.King;
using Priterix.LevelGeneration;
using Priterix.Morta;
using Priterix.Player;
using Priterix.SollaDor;
using UnityEngine.SceneManagement;
using Xunit;

namespace Priterix.Tests
{
	// Job 11: the procedural events that the game's data holds dormant, woken by SollaDor when a run meets their
	// conditions, and run by their own code to their end.
	public class LevelEventTests
	{
		static ProceduralEventBase Active(string guid)
		{
			return SollaDorComponent.sSingleton.GetActiveNarrative(guid);
		}

		// The father takes a blow beyond his health.
		static void Die()
		{
			PlayerBase father = GameManagerComponent.sSingleton.GetPlayers()[0];
			father.pMainEffectReceiver.ApplyEffect(new DamageEffect(null, DamageTypesEnum.Physical, 100f, null, Vector2.right, 0f, -1f, false, 1f, 0, false, false, DamageRangeEnum.Melee, 0f, -1));
		}

		// A run of the Cave that ends in the father's death, and the session end's home button (E) back home, where the
		// day passes into the next morning.
		static void RunAndGoHome()
		{
			GameFlowInterface.Scenes.Home.GoToMorta(PlayerCharacterEnum.FATHER, Priterix.Morta.MortaPlacesEnum.Cave);
			Engine.Frames(120);
			Die();
			Engine.Frames(120);
			for (int frame = 0; frame < 400; ++frame)
			{
				Input.SetKey(KeyCode.E, frame == 10);
				EngineLoop.StepFrame();
			}
		}

		static string States()
		{
			return GameManagerComponent.sSingleton.pGameStateManagerHFSM.pHFSM.GetActiveStateNames();
		}

		// The home event wakes before the home is loaded and keeps the home busy; leaving home for a run unloads it. Back
		// home, it wakes again and plays its sequence when the day turns to night, then frees the home, leaves SollaDor
		// with its sequence's save record and asks for the morning; the record keeps it from waking at the next return.
		[Fact]
		public void HomeEventPlaysItsSequenceAtNightfallAfterARunAndOnlyOnce()
		{
			BootScene scene = Engine.StartAtMorning();
			try
			{
				bool at_morning = Active(BootScene.kHomeEventGUID) != null && ProfileDataComponent.sSingleton.pIsHomeBusy;
				RunAndGoHome();
				string after_run = States();
				bool busy_after = ProfileDataComponent.sSingleton.pIsHomeBusy;
				RunAndGoHome();

				Assert.True(at_morning);
				Assert.Contains("Morning", after_run);
				Assert.False(busy_after);
				Assert.NotNull(ProfileDataComponent.sSingleton.pDB.QueryByName(BootScene.kHomeEventSequenceGUID));
				Assert.Contains("Morning", States());
				Assert.Null(Active(BootScene.kHomeEventGUID));
			}
			finally
			{
				SollaDorComponent.sSingleton.ClearActiveNarratives();
				Engine.Quit(scene);
			}
		}

		// A procedural level's design parameters as a floor's level holds them: its place, labels and spare rooms.
		static LevelDesignParameters Level(MortaPlacesEnum place, LevelLabelEnum label, int spare_rooms)
		{
			LevelDesignParameters parameters = Engine.Fill(new LevelDesignParameters(), "mode_", LevelDesignModeEnum.Procedural);
			Engine.Fill(Engine.Fill(parameters, "labels_", new List<LevelLabelEnum> { label }), "procedural_parameters_", new ProceduralLevelDesignParameters());
			parameters.pFloorData = Engine.Fill(ScriptableObject.CreateInstance<FloorDataAsset>(), "place_", place);
			parameters.pProceduralParameters.pSupportedAdditionalRoomCount = spare_rooms;
			return parameters;
		}

		// Whether the making of such a level wakes the slaves, as the narration manager tells the dormant events.
		static bool WakesSlaves(LevelDesignParameters parameters)
		{
			ProceduralEventStaticDataContainer.sSingleton.DormantNotifyCreatingMatrix(parameters, null, null);
			bool woken = Active(BootScene.kUnchainingSlavesGUID) != null;
			SollaDorComponent.sSingleton.ClearActiveNarratives();
			return woken;
		}

		// The slaves' activation, from the start program's data: a Cave level labelled for narrative events with a spare
		// room wakes them; another place, another label or no spare room doesn't, nor does a save record of theirs.
		[Fact]
		public void SlavesWakeOnlyInACaveNarrativeLevelWithASpareRoomWhileUnrecorded()
		{
			BootScene scene = Engine.StartAtMorning();
			try
			{
				SollaDorComponent.sSingleton.ClearActiveNarratives();
				Assert.True(WakesSlaves(Level(MortaPlacesEnum.Cave, LevelLabelEnum.NarrativeEvent, 1)));
				Assert.False(WakesSlaves(Level(MortaPlacesEnum.Tutorial, LevelLabelEnum.NarrativeEvent, 1)));
				Assert.False(WakesSlaves(Level(MortaPlacesEnum.Cave, LevelLabelEnum.GamePlayEvent, 1)));
				Assert.False(WakesSlaves(Level(MortaPlacesEnum.Cave, LevelLabelEnum.NarrativeEvent, 0)));
				Priterix.Utilities.ProceduralNarrativeUtility.CreateProceduralNarrativeSaveRecord(BootScene.kUnchainingSlavesGUID);
				Assert.False(WakesSlaves(Level(MortaPlacesEnum.Cave, LevelLabelEnum.NarrativeEvent, 1)));
			}
			finally
			{
				SollaDorComponent.sSingleton.ClearActiveNarratives();
				Engine.Quit(scene);
			}
		}

		// Unchaining slaves needs a Cave level labelled for narrative events with a spare room: the start program's
		// predesigned Cave level has neither, so the event stays dormant there.
		[Fact]
		public void SlavesStayDormantInACaveLevelWithoutANarrativeLabel()
		{
			BootScene scene = Engine.StartInCave();
			try
			{
				Assert.Equal(BootScene.kCaveScene, SceneManager.GetActiveScene().name);
				Assert.Null(Active(BootScene.kUnchainingSlavesGUID));
			}
			finally
			{
				SollaDorComponent.sSingleton.ClearActiveNarratives();
				Engine.Quit(scene);
			}
		}
	}
}
