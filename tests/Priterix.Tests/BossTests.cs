using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Priterix.Boot;
using Priterix.Boss.DeadBois;
using Priterix.Effect;
using Priterix.GameManager;
using Priterix.King;
using Priterix.LevelGeneration;
using Priterix.Morta;
using Priterix.Player;
using Priterix.UI;
using Xunit;

namespace Priterix.Tests
{
	// Job 8: bosses: the Cave's boss level, reached after its first level, and the rules its boss's fight rests on.
	public class BossTests
	{
		static DamageEffect Hit(IDamageOwner owner, float damage)
		{
			return new DamageEffect(owner, DamageTypesEnum.Physical, damage, null, Vector2.right, 0f, -1f, false, 1f, 1, false, false, DamageRangeEnum.Melee, 0f, -1);
		}

		// Steps frames, the given key held at the tenth (and every so many frames); gives the states entered by the boss's
		// HFSM (once there is a boss) and the game manager's.
		static List<string> Run(int frames, KeyCode key = KeyCode.None, int every = 0)
		{
			List<string> states = new List<string>();
			for (int frame = 0; frame < frames; ++frame)
			{
				Input.SetKey(key, frame == 10 || every > 0 && frame % every == 0);
				EngineLoop.StepFrame();
				DeadBois boss = Object.FindObjectOfType<DeadBois>();
				string active = GameManagerComponent.sSingleton.pGameStateManagerHFSM.pHFSM.GetActiveStateNames() + "|" + (boss != null ? boss.pHFSM.pHFSM.GetActiveStateNames() : "");
				foreach (string state in active.Split('|'))
				{
					if (state.Trim().Length > 0 && !states.Contains(state.Trim()))
					{
						states.Add(state.Trim());
					}
				}
			}
			return states;
		}

		// From the start program's run into the Cave, whose first level the game finishes as its finish door does: the
		// next level is the boss's. The boss's prefab may be given a change before the run starts.
		static BootScene StartBossLevel(System.Action<DeadBois> change_boss = null)
		{
			BootScene scene = Engine.StartAtMorning();
			if (change_boss != null)
			{
				ScenePackage places = ScenePackage.CreateScenePackage(GameManagerComponent.sSingleton.pScenePackage);
				places.SetActivePlace(MortaPlacesEnum.Cave);
				places.TryGotoNextLevel();
				change_boss(((BossLevelHandleAsset)places.pActivePlace.pActiveLevelScene.pSceneAdditionalPrefab).pBossPrefab.GetPrefab().GetComponent<DeadBois>());
			}
			GameFlowInterface.Scenes.Home.GoToMorta(PlayerCharacterEnum.FATHER, MortaPlacesEnum.Cave);
			Engine.Frames(120);
			GameFlowInterface.Scenes.Playing.LevelFinished("Cave 01 cleared", false);
			return scene;
		}

		// The father swings his sword at the boss (the primary attack key) while it fights him through its first phase
		// (pull out, branch attacks) and its second (backing away, digging in for its root attack, coming back): its death
		// ends the run, won, and the session end window's home button takes the game home.
		[Fact]
		public void FatherFightsTheBossThroughItsPhasesToItsDeathWhichEndsTheRun()
		{
			BootScene scene = StartBossLevel();
			try
			{
				List<string> fight = Run(60);
				string level = SceneManager.GetActiveScene().name;
				PlayerBase father = GameManagerComponent.sSingleton.GetPlayers()[0];
				fight.AddRange(Run(4400, KeyCode.Mouse0, 40));
				string kills = BootScene.Get<Text>(SessionEndWindow.sSingleton, "enemy_kill_value_text").text;
				float health = father.pHealth.pPoint;
				List<string> home = Run(60, KeyCode.E);

				Assert.Equal(BootScene.kBossScene, level);
				Assert.Contains("Pull Out", fight);
				Assert.Contains("Branch Attack State", fight);
				Assert.Contains("Phase 2 Behavior", fight);
				Assert.Contains("Move Away From Player", fight);
				Assert.Contains("Root Attack State", fight);
				Assert.Contains("After All Roots Destroyed", fight);
				Assert.Contains("Dead", fight);
				Assert.InRange(health, 1f, 49f);
				// The Cave has no level after its boss, so the run is won.
				Assert.Contains("Session end", fight);
				Assert.Equal(GameRunFinishReasonEnum.Win, BootScene.Get<GameRunFinishReasonEnum>(SessionEndWindow.sSingleton, "run_finish_reason_"));
				Assert.Equal(ConstValues.SessionEndMessages.GetNotImplementedMessage(), BootScene.Get<Text>(SessionEndWindow.sSingleton, "title_text").text);
				Assert.Equal("1", kills);
				Assert.Contains("Day pass", home);
			}
			finally
			{
				Engine.Quit(scene);
			}
		}

		// The first phase lasts while the boss's health is above 800: a hit that leaves it at 801 keeps it, one more
		// point takes it into the second phase, where it backs away from the player.
		[Fact]
		public void BossGoesIntoItsSecondPhaseAtItsHealthThreshold()
		{
			BootScene scene = StartBossLevel();
			try
			{
				Engine.Frames(120);
				DeadBois boss = Object.FindObjectOfType<DeadBois>();
				boss.pMainEffectReceiver.ApplyEffect(Hit(null, 199f));
				List<string> above = Run(30);
				boss.pMainEffectReceiver.ApplyEffect(Hit(null, 1f));
				List<string> at = Run(30);

				Assert.Contains("Phase 1 Behavior", above);
				Assert.DoesNotContain("Phase 2 Behavior", above);
				Assert.Contains("Phase 2 Behavior", at);
				Assert.Contains("Move Away From Player", at);
			}
			finally
			{
				Engine.Quit(scene);
			}
		}

		// In reach, the boss strikes with its branches when its reach is short (the first test); from a reach of 4 or
		// more it slides at the player instead, its first slide being the first of its two.
		[Fact]
		public void BossWithALongReachSlidesAtThePlayer()
		{
			BootScene scene = StartBossLevel(boss => Engine.Fill(boss, "reach_distance_", new Valrarel.RangeValue(5f, 5f)));
			try
			{
				List<string> fight = Run(600);

				Assert.Contains("In Reach", fight);
				Assert.Contains("Slid Attack 01 State", fight);
				Assert.Contains("Out Of Reach", fight);
				Assert.DoesNotContain("Slide Attack 02 State", fight);
				Assert.DoesNotContain("Branch Attack State", fight);
			}
			finally
			{
				Engine.Quit(scene);
			}
		}
	}
}
