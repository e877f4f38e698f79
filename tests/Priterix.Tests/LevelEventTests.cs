using UnityEngine;
using Priterix.Boot;
using Priterix.Effect;
using Priterix.GameManager;
using Priterix.King;
using Priterix.LevelGeneration;
using Priterix.Player;
using Priterix.SollaDor;
using UnityEngine.SceneManagement;
using Xunit;

namespace Priterix.Tests
{
	// Job 11: an in-run procedural event that the game's data holds dormant, woken by SollaDor when the Cave's level is
	// made, run in the level by its HFSM and ended by the game's rules.
	public class LevelEventTests
	{
		static HFSMProceduralEvent ActiveSlaves()
		{
			return (HFSMProceduralEvent)SollaDorComponent.sSingleton.GetActiveNarrative(BootScene.kUnchainingSlavesGUID);
		}

		// The father takes a blow beyond his health.
		static void Die()
		{
			PlayerBase father = GameManagerComponent.sSingleton.GetPlayers()[0];
			father.pMainEffectReceiver.ApplyEffect(new DamageEffect(null, DamageTypesEnum.Physical, 100f, null, Vector2.right, 0f, -1f, false, 1f, 0, false, false, DamageRangeEnum.Melee, 0f, -1));
		}

		// The event sleeps through the home, wakes with the Cave's level and waits at its cutscene; the father's death
		// ends the run, and the level's unloading (before the slaves were freed) fails the event: it leaves SollaDor with
		// no save record, so that a later level may wake it again.
		[Fact]
		public void LevelWakesTheEventAndItsUnloadingBeforeTheFightFailsIt()
		{
			BootScene scene = Engine.StartAtMorning();
			try
			{
				HFSMProceduralEvent at_home = ActiveSlaves();
				GameFlowInterface.Scenes.Home.GoToMorta(PlayerCharacterEnum.FATHER, Priterix.Morta.MortaPlacesEnum.Cave);
				Engine.Frames(120);
				HFSMProceduralEvent slaves = ActiveSlaves();
				string state = slaves.pHFSM.pHFSM.GetActiveStateNames();
				Die();
				Engine.Frames(120);

				Assert.Null(at_home);
				Assert.NotNull(slaves);
				Assert.Contains("Cutscene", state);
				Assert.Null(ActiveSlaves());
				Assert.Null(ProfileDataComponent.sSingleton.pDB.QueryByName(BootScene.kUnchainingSlavesGUID));
			}
			finally
			{
				SollaDorComponent.sSingleton.ClearActiveNarratives();
				Engine.Quit(scene);
			}
		}

		// The slaves freed (the cutscene, then the fight, each goes on to the next state as it ends), the event is done:
		// it leaves SollaDor with its save record, and the next run's level, whose making finds the record, doesn't wake
		// it again.
		[Fact]
		public void DoneEventsSaveRecordKeepsItDormantInTheNextRunsLevel()
		{
			BootScene scene = Engine.StartAtMorning();
			try
			{
				GameFlowInterface.Scenes.Home.GoToMorta(PlayerCharacterEnum.FATHER, Priterix.Morta.MortaPlacesEnum.Cave);
				Engine.Frames(120);
				ActiveSlaves().GotoNextState();
				Engine.Frames(1);
				ActiveSlaves().GotoNextState();
				Engine.Frames(1);
				HFSMProceduralEvent done = ActiveSlaves();
				Die();
				Engine.Frames(120);
				for (int frame = 0; frame < 400; ++frame)
				{
					Input.SetKey(KeyCode.E, frame == 10);
					EngineLoop.StepFrame();
				}
				string between_runs = SceneManager.GetActiveScene().name;
				GameFlowInterface.Scenes.Home.GoToMorta(PlayerCharacterEnum.FATHER, Priterix.Morta.MortaPlacesEnum.Cave);
				Engine.Frames(120);

				Assert.Null(done);
				Assert.NotNull(ProfileDataComponent.sSingleton.pDB.QueryByName(BootScene.kUnchainingSlavesGUID));
				Assert.Equal(BootScene.kHomeScene, between_runs);
				Assert.Equal(BootScene.kCaveScene, SceneManager.GetActiveScene().name);
				Assert.Null(ActiveSlaves());
			}
			finally
			{
				SollaDorComponent.sSingleton.ClearActiveNarratives();
				Engine.Quit(scene);
			}
		}
	}
}
