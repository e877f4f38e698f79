using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Priterix.Boot;
using Priterix.Boss.DeadBois;
using Priterix.Effect;
using Priterix.GameManager;
using Priterix.Enemy;
using Priterix.King;
using Priterix.Level;
using Priterix.LevelGeneration;
using Priterix.Morta;
using Priterix.Player;
using Priterix.UI;
using Xunit;

namespace Priterix.Tests
{
	// Bosses: the Cave's boss level, reached after its first level, and the rules its bosses' fights rest on.
	public class BossTests
	{
		static DamageEffect Hit(IDamageOwner owner, float damage)
		{
			return new DamageEffect(owner, DamageTypesEnum.Physical, damage, null, Vector2.right, 0f, -1f, false, 1f, 1, false, false, DamageRangeEnum.Melee, 0f, -1);
		}

		// Steps frames, the given key held at the tenth (and every so many frames); gives the states entered by the bosses'
		// HFSMs (once there is a boss) and the game manager's.
		static List<string> Run(int frames, KeyCode key = KeyCode.None, int every = 0)
		{
			List<string> states = new List<string>();
			for (int frame = 0; frame < frames; ++frame)
			{
				Input.SetKey(key, frame == 10 || every > 0 && frame % every == 0);
				EngineLoop.StepFrame();
				string active = GameManagerComponent.sSingleton.pGameStateManagerHFSM.pHFSM.GetActiveStateNames();
				foreach (EnemyBase boss in new EnemyBase[] { Object.FindObjectOfType<DeadBois>(), Object.FindObjectOfType<Nohar>(), Object.FindObjectOfType<Priterix.Boss.ScorpionKing>() })
				{
					active += "|" + (boss != null ? boss.pHFSM.pHFSM.GetActiveStateNames() : "");
				}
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
		// next level is the boss's. With the Cave's captive saved (a later visit), the boss is DeadBois, whose prefab may
		// be given a change before the run starts.
		static BootScene StartBossLevel(bool captive_saved = false, System.Action<DeadBois> change_boss = null)
		{
			BootScene scene = Engine.StartAtMorning();
			if (captive_saved)
			{
				ProfileDataComponent.sSingleton.pDB.AddRecord("AnaeedSaved");
			}
			if (change_boss != null)
			{
				ScenePackage places = ScenePackage.CreateScenePackage(GameManagerComponent.sSingleton.pScenePackage);
				places.SetActivePlace(MortaPlacesEnum.Cave);
				places.TryGotoNextLevel();
				CaveBossCutsceneLoader encounter = ((BossLevelHandleAsset)places.pActivePlace.pActiveLevelScene.pSceneAdditionalPrefab).pBossPrefab.GetPrefab().GetComponent<CaveBossCutsceneLoader>();
				change_boss(BootScene.Get<Valrarel.Handle.PrefabHandle>(encounter, "normal_boss_prefab_").GetPrefab().GetComponent<DeadBois>());
			}
			GameFlowInterface.Scenes.Home.GoToMorta(PlayerCharacterEnum.FATHER, MortaPlacesEnum.Cave);
			Engine.Frames(120);
			GameFlowInterface.Scenes.Playing.LevelFinished("Cave 01 cleared", false);
			return scene;
		}

		// The Cave's boss level on the first win: the encounter walks the father up the hall for Nohar's entrance; he
		// swings his sword at Nohar (the primary attack key) while Nohar fights him through his stun, ray (with his shield)
		// and area attacks, then a last blow kills him, which reveals the stairs; at the hall's top the final cutscene saves the captive
		// and ends the run, won, with the win message; the session end window's home button takes the game home.
		[Fact]
		public void FatherFightsNoharToHisDeathAndTheFinalCutsceneWinsTheRun()
		{
			BootScene scene = StartBossLevel();
			try
			{
				List<string> fight = Run(250);
				string level = SceneManager.GetActiveScene().name;
				PlayerBase father = GameManagerComponent.sSingleton.GetPlayers()[0];
				CaveBossCutsceneLoader encounter = Object.FindObjectOfType<CaveBossCutsceneLoader>();
				fight.AddRange(Run(1000, KeyCode.Mouse0, 40));
				float nohar_health = Object.FindObjectOfType<Nohar>().pHealthComponent.pPoint;
				// His ray attack (with his shield) makes him unhittable: the last blow comes once it is over.
				for (int wait = 0; wait < 600 && Object.FindObjectOfType<Nohar>().pHFSM.pHFSM.GetActiveStateNames().Contains("Ray Attack"); ++wait)
				{
					Run(1);
				}
				Object.FindObjectOfType<Nohar>().pMainEffectReceiver.ApplyEffect(Hit(father, 1000f));
				Run(120);
				bool stair_wall = BootScene.Get<Collider2D>(encounter, "stair_wall_").enabled;
				bool stairs = BootScene.Get<GameObject>(encounter, "revealed_stairs_").activeSelf;
				Engine.Teleport(father.transform, encounter.transform.position + new Vector3(0f, 11f));
				List<string> end = Run(300);
				List<string> home = Run(60, KeyCode.E);

				Assert.Equal(BootScene.kBossScene, level);
				Assert.Contains("Stun Attack", fight);
				Assert.Contains("Ray Attack", fight);
				Assert.Contains("AOE Attack", fight);
				Assert.Contains("Go to Player", fight);
				Assert.InRange(nohar_health, 1f, 500f);
				Assert.Null(Object.FindObjectOfType<Nohar>());
				Assert.False(stair_wall);
				Assert.True(stairs);
				// The Cave has no level after its boss, so the run is won.
				Assert.Contains("Session end", end);
				Assert.Equal(GameRunFinishReasonEnum.Win, BootScene.Get<GameRunFinishReasonEnum>(SessionEndWindow.sSingleton, "run_finish_reason_"));
				Assert.Equal(ConstValues.SessionEndMessages.GetChapterClearedMessage(), BootScene.Get<Text>(SessionEndWindow.sSingleton, "title_text").text);
				Assert.NotNull(ProfileDataComponent.sSingleton.pDB.QueryByName("AnaeedSaved"));
				Assert.Contains("Day pass", home);
			}
			finally
			{
				Engine.Quit(scene);
			}
		}

		// The Wind Temple, open once the Cave is won: the play button's run loads its procedural level (three rooms), whose
		// finish leads on to its boss level, where the Wind Temple's boss encounter brings in the Scorpion King; he fights
		// the father, who swings at him, through his HFSM, and his death ends the run, won.
		[Fact]
		public void WindTempleRunGoesThroughItsLevelToTheScorpionKingWhoseDeathWinsTheRun()
		{
			BootScene scene = Engine.StartAtMorning();
			try
			{
				ProfileDataComponent.sSingleton.UnlockPlace(MortaPlacesEnum.WindTemple);
				GameFlowInterface.Scenes.Home.GoToMorta(PlayerCharacterEnum.FATHER, MortaPlacesEnum.WindTemple);
				Engine.Frames(120);
				string level = SceneManager.GetActiveScene().name;
				int rooms = Matrix.sSinglton.pStructure.pTileContainersCount;
				GameFlowInterface.Scenes.Playing.LevelFinished("Wind Temple 01 cleared", false);
				List<string> fight = Run(250);
				string boss_level = SceneManager.GetActiveScene().name;
				Priterix.Boss.ScorpionKing boss = Object.FindObjectOfType<Priterix.Boss.ScorpionKing>();
				Engine.Teleport(GameManagerComponent.sSingleton.GetPlayers()[0].transform, boss.transform.position + new Vector3(0f, -1.5f));
				fight.AddRange(Run(900, KeyCode.Mouse0, 40));
				float health = boss.pHealthComponent.pPoint;
				boss.pMainEffectReceiver.ApplyEffect(Hit(GameManagerComponent.sSingleton.GetPlayers()[0], 1000f));
				List<string> end = Run(600);

				Assert.Equal(BootScene.kWindTempleScene, level);
				Assert.Equal(3, rooms);
				Assert.Equal(BootScene.kWindBossScene, boss_level);
				Assert.Contains("Behavior Phase 1", fight);
				Assert.InRange(health, 1f, 799f);
				Assert.Contains("Session end", end);
				Assert.Equal(GameRunFinishReasonEnum.Win, BootScene.Get<GameRunFinishReasonEnum>(SessionEndWindow.sSingleton, "run_finish_reason_"));
				Assert.Equal(ConstValues.SessionEndMessages.GetChapterClearedMessage(), BootScene.Get<Text>(SessionEndWindow.sSingleton, "title_text").text);
			}
			finally
			{
				Engine.Quit(scene);
			}
		}

		// The Scorpion King's digging in his first phase: underground he moves, then comes up by the father and strikes, his
		// strike hurting him and pushing him away (his secondary attack's damage and push speed).
		[Fact]
		public void ScorpionKingsUndergroundStrikeHurtsAndPushesTheFather()
		{
			BootScene scene = Engine.StartAtMorning(4);
			try
			{
				ProfileDataComponent.sSingleton.UnlockPlace(MortaPlacesEnum.WindTemple);
				GameFlowInterface.Scenes.Home.GoToMorta(PlayerCharacterEnum.FATHER, MortaPlacesEnum.WindTemple);
				Engine.Frames(120);
				GameFlowInterface.Scenes.Playing.LevelFinished("Wind Temple 01 cleared", false);
				Engine.Frames(250);
				PlayerBase father = GameManagerComponent.sSingleton.GetPlayers()[0];
				Priterix.Boss.ScorpionKing boss = Object.FindObjectOfType<Priterix.Boss.ScorpionKing>();
				for (int wait = 0; wait < 1800 && !boss.pHFSM.pHFSM.GetActiveStateNames().Contains("Underground Attack|"); ++wait)
				{
					Engine.Frames(1);
				}
				string strike = boss.pHFSM.pHFSM.GetActiveStateNames();
				float health = father.pHealth.pPoint;
				float distance = Vector2.Distance(father.transform.position, boss.transform.position);
				Engine.Frames(30);

				Assert.Contains("Behavior Phase 1| Underground Attack|", strike);
				Assert.True(father.pHealth.pPoint < health);
				Assert.True(Vector2.Distance(father.transform.position, boss.transform.position) > distance + 0.5f);
			}
			finally
			{
				Engine.Quit(scene);
			}
		}

		// On a later visit (the captive saved) the boss is DeadBois. His first phase lasts while his health is above 800: a
		// hit that leaves it at 801 keeps it, one more point takes him into the second phase, where he backs away from the
		// player; his death fades out to the same win as Nohar's final cutscene. Home and back in the same session, the
		// boss level loads again and the encounter brings him in again, at full health.
		[Fact]
		public void LaterVisitsBossGoesIntoItsSecondPhaseAtItsHealthThresholdAndItsDeathWinsTheRun()
		{
			BootScene scene = StartBossLevel(true);
			try
			{
				Engine.Frames(250);
				DeadBois boss = Object.FindObjectOfType<DeadBois>();
				boss.pMainEffectReceiver.ApplyEffect(Hit(null, 199f));
				List<string> above = Run(30);
				boss.pMainEffectReceiver.ApplyEffect(Hit(null, 1f));
				List<string> at = Run(30);
				boss.pMainEffectReceiver.ApplyEffect(Hit(null, 800f));
				List<string> end = Run(300);
				Run(500, KeyCode.E);
				GameFlowInterface.Scenes.Home.GoToMorta(PlayerCharacterEnum.FATHER, MortaPlacesEnum.Cave);
				Engine.Frames(120);
				GameFlowInterface.Scenes.Playing.LevelFinished("Cave 01 cleared", false);
				List<string> again = Run(250);

				Assert.Equal(BootScene.kBossScene, SceneManager.GetActiveScene().name);
				Assert.Contains("Playing state", again);
				Assert.Contains("Phase 1 Behavior", again);
				Assert.Equal(1000f, Object.FindObjectOfType<DeadBois>().pHealthComponent.pPoint);
				Assert.Null(Object.FindObjectOfType<Nohar>());
				Assert.Contains("Phase 1 Behavior", above);
				Assert.DoesNotContain("Phase 2 Behavior", above);
				Assert.Contains("Phase 2 Behavior", at);
				Assert.Contains("Move Away From Player", at);
				Assert.Contains("Session end", end);
				Assert.Equal(ConstValues.SessionEndMessages.GetChapterClearedMessage(), BootScene.Get<Text>(SessionEndWindow.sSingleton, "title_text").text);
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
			BootScene scene = StartBossLevel(true, boss => Engine.Fill(boss, "reach_distance_", new Valrarel.RangeValue(5f, 5f)));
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
