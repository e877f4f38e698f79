using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Priterix.Boot;
using Priterix.GameManager;
using Priterix.Inventory;
using Priterix.King;
using Priterix.InRunMinorEvents;
using Priterix.LevelGeneration;
using Priterix.Loot;
using Priterix.Player;
using Priterix.Effect;
using Priterix.Enemy;
using Priterix.SollaDor;
using Priterix.Shrines;
using Priterix.Utilities;
using Xunit;

namespace Priterix.Tests
{
	// The gameplay events: in a Cave level labelled for gameplay events, the gambler and the sequence puzzle wake
	// in rooms of their own, which the player discovers as he comes near.
	public class GameplayEventTests
	{
		// The start program's game, its engine seeded, from the morning into the Cave's first level labelled for gameplay
		// events, with the father.
		static BootScene StartInLabelledCave(int seed, LevelLabelEnum label = LevelLabelEnum.GamePlayEvent)
		{
			Engine.NewScene();
			File.Delete(Path.Combine(Application.persistentDataPath, "save.sav"));
			UnityEngine.Random.InitState(seed);
			BootScene scene = new BootScene() { pLevelLabels = new List<LevelLabelEnum> { label } };
			scene.Start();
			for (int frame = 0; frame < 400; ++frame)
			{
				Input.SetKey(KeyCode.Mouse0, frame == 250);
				EngineLoop.StepFrame();
			}
			GameFlowInterface.Scenes.Home.GoToMorta(PlayerCharacterEnum.FATHER, Priterix.Morta.MortaPlacesEnum.Cave);
			Engine.Frames(120);
			return scene;
		}

		static void Quit(BootScene scene)
		{
			SollaDorComponent.sSingleton.ClearActiveNarratives();
			Engine.Quit(scene);
		}

		static PlayerBase Father()
		{
			return GameManagerComponent.sSingleton.GetPlayers()[0];
		}

		// Walks the father to a place (put there, then a step for the triggers) and lets the exploration pass see him.
		static void Walk(Vector3 position)
		{
			Engine.Teleport(Father().transform, position);
			Engine.Frames(30);
		}

		static void Press(KeyCode key)
		{
			Input.SetKey(key, true);
			EngineLoop.StepFrame();
			Input.SetKey(key, false);
			Engine.Frames(10);
		}

		static bool Plays(MonoBehaviour owner, string state)
		{
			return owner.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(state);
		}

		// The gambler's room is discovered as the father comes to him, which picks his demand (one or two of the chest's
		// common parts): without them he refuses and takes nothing; with ten of them he takes his price and gives.
		[Fact]
		public void GamblerRefusesWithoutThePartsHeAsksForAndSellsForThem()
		{
			BootScene scene = StartInLabelledCave(6);
			try
			{
				Gambler gambler = Object.FindObjectOfType<Gambler>();
				Assert.NotNull(gambler);
				InventoryItemHandle parts = LootStaticDataContainer.sSingleton.pCommonPartInventoryAsset;
				Walk(gambler.transform.position + Vector3.down);
				Press(KeyCode.E);
				Assert.True(Plays(gambler, "Refuse"));
				Assert.Equal(0, InventoryComponent.sSingleton.GetItemCount(parts));

				InventoryComponent.sSingleton.AddItem(parts, 10);
				Press(KeyCode.E);
				Assert.True(Plays(gambler, "Give"));
				Assert.InRange(InventoryComponent.sSingleton.GetItemCount(parts), 8, 9);
			}
			finally
			{
				Quit(scene);
			}
		}

		// The sequence puzzle's table opens when its room is discovered; its keys pressed (stepped on) in the order of their
		// symbols summon the reward, which opens the table and drops a health globe.
		[Fact]
		public void SequencePuzzleRewardsTheKeysPressedInOrder()
		{
			BootScene scene = StartInLabelledCave(1);
			try
			{
				SequencePuzzle puzzle = Object.FindObjectOfType<SequencePuzzle>();
				Assert.NotNull(puzzle);
				Walk(puzzle.transform.position + Vector3.up * 2f);
				Engine.Frames(120);
				Assert.True(Plays(puzzle, "Table Idle"));
				List<SequencePuzzleKey> keys = BootScene.Get<List<SequencePuzzleKey>>(puzzle, "keys");
				keys.Sort((a, b) => BootScene.Get<int>(a, "assignedIndex").CompareTo(BootScene.Get<int>(b, "assignedIndex")));
				int globes = Object.FindObjectsOfType<HealthGlobeComponent>().Length;
				foreach (SequencePuzzleKey key in keys)
				{
					Assert.False(puzzle.RewardIsFound);
					Walk(key.transform.position);
					Walk(puzzle.transform.position + Vector3.up * 2f);
				}
				Engine.Frames(120);

				Assert.True(puzzle.RewardIsFound);
				Assert.True(Plays(puzzle, "Reward"));
				Assert.Equal(5, puzzle.GetNextIndexToFind());
				Assert.Equal(globes + 1, Object.FindObjectsOfType<HealthGlobeComponent>().Length);
			}
			finally
			{
				Quit(scene);
			}
		}

		// The wave-based challenge's room: the father coming to its middle starts the challenge, its first wave's chargers
		// come; killed, the second wave's come; those killed, the challenge is accomplished. In another run the father's death
		// in the first wave fails it: the event unloads.
		[Fact]
		public void WaveChallengeIsAccomplishedWhenItsWavesAreDeadAndFailsWithTheFathersDeath()
		{
			foreach (bool dies in new[] { false, true })
			{
				BootScene scene = StartInLabelledCave(1, LevelLabelEnum.WaveBasedChallenge);
				try
				{
					ChallengeRoomComponent challenge = Object.FindObjectOfType<ChallengeRoomComponent>();
					Walk(BootScene.Get<GameObject>(challenge, "trigger_").transform.position);
					Engine.Frames(120);
					List<EnemyBase> first_wave = new List<EnemyBase>(challenge.GetComponentsInChildren<EnemyBase>());
					Assert.Equal(2, first_wave.Count);
					if (dies)
					{
						GameFlowInterface.Scenes.Playing.PlayerDied();
						Engine.Frames(10);
						Assert.Null(SollaDorComponent.sSingleton.GetActiveNarrative("Wave based challenge"));
						continue;
					}
					for (int wave = 0; wave < 2; ++wave)
					{
						foreach (EnemyBase enemy in challenge.GetComponentsInChildren<EnemyBase>())
						{
							enemy.pMainEffectReceiver.ApplyEffect(new DamageEffect(Father(), DamageTypesEnum.Physical, 1000f, null, Vector2.right, 0f, -1f, false, 1f, 0, false, false, DamageRangeEnum.Melee, 0f, -1), false);
						}
						Engine.Frames(180);
					}
					Assert.Contains(Object.FindObjectsOfType<UnityEngine.UI.Text>(), text => text.text == "Challenge Accomplished");
					Assert.NotNull(SollaDorComponent.sSingleton.GetActiveNarrative("Wave based challenge"));
				}
				finally
				{
					Quit(scene);
				}
			}
		}

		// Lady and Tiger's table opens when its room is discovered; of its three keys, the one stepped on plays out its
		// outcome and the others are disabled: the chest's key opens the table and drops a health globe.
		[Fact]
		public void LadyAndTigerPlaysTheChosenKeysOutcome()
		{
			BootScene scene = StartInLabelledCave(2);
			try
			{
				LadyAndTiger table = Object.FindObjectOfType<LadyAndTiger>();
				Walk(table.transform.position + Vector3.up * 2f);
				Engine.Frames(120);
				Assert.True(Plays(table, "Table Idle"));
				List<LadyAndTigerKey> keys = BootScene.Get<List<LadyAndTigerKey>>(table, "keys");
				LadyAndTigerKey chest = keys.Find(key => BootScene.Get<LadyAndTiger.LadyAndTigerRewards>(key, "assignedReward") == LadyAndTiger.LadyAndTigerRewards.Chest);
				int globes = Object.FindObjectsOfType<HealthGlobeComponent>().Length;
				Walk(chest.transform.position);
				Walk(table.transform.position + Vector3.up * 2f);
				Engine.Frames(120);

				Assert.Equal(3, keys.Count);
				Assert.True(Plays(chest, "Key Lady"));
				Assert.All(keys.FindAll(key => key != chest), key => Assert.True(Plays(key, "Key Disabling")));
				Assert.True(Plays(table, "Reward"));
				Assert.Equal(globes + 1, Object.FindObjectsOfType<HealthGlobeComponent>().Length);
			}
			finally
			{
				Quit(scene);
			}
		}

		// The chargers that an ambush brings into a puzzle's room, through the cargo's spawn effect, once they are in.
		static List<EnemyBase> AmbushChargers(MonoBehaviour table)
		{
			return new List<EnemyBase>(Architect.GetRoomByParent(table).GetComponentInChildren<Priterix.LevelGeneration.Smith.EnemySpawnAreaComponent>().GetComponentsInChildren<EnemyBase>());
		}

		static void Kill(List<EnemyBase> enemies)
		{
			foreach (EnemyBase enemy in enemies)
			{
				enemy.pMainEffectReceiver.ApplyEffect(new DamageEffect(Father(), DamageTypesEnum.Physical, 1000f, null, Vector2.right, 0f, -1f, false, 1f, 0, false, false, DamageRangeEnum.Melee, 0f, -1), false);
			}
			Engine.Frames(60);
		}

		// A wrong key of the sequence puzzle brings the room's two chargers and disables the other keys, the order starting
		// again; the chargers dead, the keys are activated again.
		[Fact]
		public void SequencePuzzlesWrongKeyBringsChargersWhoseDeathsActivateTheKeysAgain()
		{
			BootScene scene = StartInLabelledCave(1);
			try
			{
				SequencePuzzle puzzle = Object.FindObjectOfType<SequencePuzzle>();
				Walk(puzzle.transform.position + Vector3.up * 2f);
				Engine.Frames(120);
				List<SequencePuzzleKey> keys = BootScene.Get<List<SequencePuzzleKey>>(puzzle, "keys");
				SequencePuzzleKey wrong = keys.Find(key => BootScene.Get<int>(key, "assignedIndex") == 2);
				Walk(wrong.transform.position);
				Walk(puzzle.transform.position + Vector3.up * 2f);

				List<EnemyBase> chargers = AmbushChargers(puzzle);
				Assert.Equal(2, chargers.Count);
				Assert.Equal(1, puzzle.GetNextIndexToFind());
				Assert.All(keys.FindAll(key => key != wrong), key => Assert.True(Plays(key, "Key Disabling")));
				Kill(chargers);
				Assert.All(keys, key => Assert.True(Plays(key, "Key Idle")));
			}
			finally
			{
				Quit(scene);
			}
		}

		// Lady and Tiger's ambush key brings the room's two chargers, which the father's blows kill.
		[Fact]
		public void LadyAndTigersAmbushKeyBringsTheRoomsChargers()
		{
			BootScene scene = StartInLabelledCave(2);
			try
			{
				LadyAndTiger table = Object.FindObjectOfType<LadyAndTiger>();
				Walk(table.transform.position + Vector3.up * 2f);
				Engine.Frames(120);
				List<LadyAndTigerKey> keys = BootScene.Get<List<LadyAndTigerKey>>(table, "keys");
				LadyAndTigerKey ambush = keys.Find(key => BootScene.Get<LadyAndTiger.LadyAndTigerRewards>(key, "assignedReward") == LadyAndTiger.LadyAndTigerRewards.Ambush);
				Walk(ambush.transform.position);
				Walk(table.transform.position + Vector3.up * 2f);
				Engine.Frames(30);

				List<EnemyBase> chargers = AmbushChargers(table);
				Assert.Equal(2, chargers.Count);
				Assert.True(Plays(ambush, "Key Tiger Enemy"));
				Kill(chargers);
				Assert.All(chargers, charger => Assert.False(charger.pIsAlive));
			}
			finally
			{
				Quit(scene);
			}
		}

		// The shrine event puts a shrine at one of the halls' shrine points, beside the start room's shrine, and unloads with
		// the level.
		[Fact]
		public void ShrineEventPutsAShrineInAHall()
		{
			BootScene scene = StartInLabelledCave(1);
			try
			{
				List<StatUpShrine> shrines = new List<StatUpShrine>(Object.FindObjectsOfType<StatUpShrine>());
				Assert.Equal(2, shrines.Count);
				Assert.Contains(shrines, shrine => Architect.GetRoomByParent(shrine) != null && Architect.GetRoomByParent(shrine).name.Contains("Cave hall"));
				Assert.NotNull(SollaDorComponent.sSingleton.GetActiveNarrative("Shrine event"));
			}
			finally
			{
				Quit(scene);
			}
		}

		// The item placer puts its item (an old map) in a room of its own; the father takes it with the interaction key, and
		// the screen says he found it.
		[Fact]
		public void ItemPlacersItemIsFoundInItsRoom()
		{
			BootScene scene = StartInLabelledCave(2);
			try
			{
				InventoryItemHandle map = ((Priterix.Sollador.ItemProceduralNarrativeData)BootScene.Get<System.Collections.IList>(SollaDorComponent.sSingleton.GetActiveNarrative("Item placer"), "datas_")[0]).pItemAsset;
				InventoryItemComponent item = System.Array.Find(Object.FindObjectsOfType<InventoryItemComponent>(), found => found.name.StartsWith("Old map"));
				Walk(item.transform.position);
				Press(KeyCode.E);

				Assert.Equal(1, InventoryComponent.sSingleton.GetItemCount(map));
				Assert.Contains(Object.FindObjectsOfType<UnityEngine.UI.Text>(), text => text.text == "You found");
			}
			finally
			{
				Quit(scene);
			}
		}

		// The mini-boss challenge's room: the father coming near starts its cutscene (his AI walks him to its start, its
		// entrance plays), after which its mini-boss (the goblin queen) comes at him; killed by his sword, the challenge is
		// accomplished and, she being a mini-boss, the level goes on.
		[Fact]
		public void MiniBossComesAfterItsCutsceneAndItsDeathAccomplishesTheChallenge()
		{
			BootScene scene = StartInLabelledCave(1, LevelLabelEnum.MinibossChallenge);
			try
			{
				ChallengeRoomComponent challenge = Object.FindObjectOfType<ChallengeRoomComponent>();
				Transform boss_point = BootScene.Get<Transform>(challenge, "boss_spawn_position_");
				Walk(boss_point.position + Vector3.down * 5f);
				Engine.Frames(240);
				Priterix.MiniBoss.GoblinQueen boss = boss_point.GetComponentInChildren<Priterix.MiniBoss.GoblinQueen>();
				Assert.NotNull(boss);
				for (int swing = 0; swing < 20 && boss.pHealthComponent.pIsAlive; ++swing)
				{
					Walk(boss.transform.position + Vector3.left * 1.5f);
					Press(KeyCode.Mouse0);
					Engine.Frames(40);
				}
				Engine.Frames(60);

				Assert.Contains(Object.FindObjectsOfType<UnityEngine.UI.Text>(), text => text.text == "Challenge Accomplished");
			}
			finally
			{
				Quit(scene);
			}
		}

		// The room of the Cave level labelled for narrative events that an event added (its owner text names the event).
		static RoomComponent EventRoom(string owner)
		{
			return System.Array.Find(Object.FindObjectsOfType<RoomComponent>(), room => room.name.Contains(owner));
		}

		// The refugees' camp raid's quest room hangs on a hall; the father coming to its left side starts its cutscene,
		// which leaves the raided camp and its two archers, whose arrows hurt him; they dead, the husband's interactible
		// gives the reward: the raid is done (its save record) and leaves SollaDor.
		[Fact]
		public void CampRaidIsDoneWhenItsArchersAreDeadAndTheHusbandIsTalkedTo()
		{
			BootScene scene = StartInLabelledCave(5, LevelLabelEnum.NarrativeEvent);
			try
			{
				Transform loader = EventRoom("RefugeesCampRaid").GetComponentInChildren<InGameCutsceneLoaderComponent>().transform;
				Walk(loader.position + new Vector3(-12f, 1f));
				RefugeesRaidReplacement camp = null;
				for (int frame = 0; frame < 400 && camp == null; ++frame)
				{
					EngineLoop.StepFrame();
					camp = Object.FindObjectOfType<RefugeesRaidReplacement>();
				}
				Engine.Frames(10);
				ArcherGoblin[] archers = camp.GetComponentsInChildren<ArcherGoblin>();
				Assert.Equal(2, archers.Length);
				bool shot = false;
				Father().GetComponentInChildren<Priterix.HealthComponent>().OnHit += (owner, effect, damage) => shot |= effect.GetOwner() is MonoBehaviour shooter && shooter.GetComponent<ArcherGoblin>() != null;
				for (int frame = 0; frame < 900 && !shot; ++frame)
				{
					Engine.Frames(1);
				}
				Assert.True(shot);
				foreach (ArcherGoblin archer in archers)
				{
					archer.pMainEffectReceiver.ApplyEffect(new DamageEffect(Father(), DamageTypesEnum.Physical, 1000f, null, Vector2.right, 0f, -1f, false, 1f, 0, false, false, DamageRangeEnum.Melee, 0f, -1), false);
				}
				Engine.Frames(60);
				Walk(camp.transform.position + Vector3.left * 6f);
				Walk(camp.transform.position + Vector3.left);
				Press(KeyCode.E);

				Assert.NotNull(ProfileDataComponent.sSingleton.pDB.QueryByName("Refugees camp raid"));
				Assert.Null(SollaDorComponent.sSingleton.GetActiveNarrative("Refugees camp raid"));
			}
			finally
			{
				Quit(scene);
			}
		}

		// Balagoo's branch of two rooms: the father coming into the first starts its cutscene, which leaves Balagoo's
		// footprints to the second; there the nest's cutscene leaves the egg, whose taking ends the event.
		[Fact]
		public void BalagoosEggIsFoundAtTheEndOfItsFootprints()
		{
			BootScene scene = StartInLabelledCave(10, LevelLabelEnum.NarrativeEvent);
			try
			{
				InventoryItemHandle egg = BootScene.Get<InventoryItemHandle>(SollaDorComponent.sSingleton.GetActiveNarrative("Balagoo"), "egg_inventory_item_");
				Transform footprints_loader = EventRoom("Balagoo first").GetComponentInChildren<InGameCutsceneLoaderComponent>().transform;
				Walk(footprints_loader.position + Vector3.left * 2f);
				Engine.Frames(300);
				Assert.NotNull(Object.FindObjectOfType<BalagooFootprintManager>());
				Transform nest_loader = EventRoom("Balagoo second").GetComponentInChildren<InGameCutsceneLoaderComponent>().transform;
				Walk(nest_loader.position + Vector3.right * 4f);
				Engine.Frames(400);
				Transform egg_item = nest_loader.GetComponentInChildren<InventoryItemComponent>().transform;
				Walk(egg_item.position + Vector3.right * 5f);
				Walk(egg_item.position);
				Press(KeyCode.E);

				Assert.Equal(1, InventoryComponent.sSingleton.GetItemCount(egg));
				Assert.Null(SollaDorComponent.sSingleton.GetActiveNarrative("Balagoo"));
			}
			finally
			{
				Quit(scene);
			}
		}

		// The lore room adds its side room to the level labelled for narrative events, whose lore object, at the interaction
		// key, shows the lore popup with one of the cargo's texts (the game paused); cancel closes it. The room unloads with
		// the level.
		[Fact]
		public void LoreRoomShowsItsLoreAndUnloadsWithTheLevel()
		{
			BootScene scene = StartInLabelledCave(1, LevelLabelEnum.NarrativeEvent);
			try
			{
				Walk(EventRoom("[LoreRoom]").GetComponentInChildren<Priterix.Objects.LoreFictionInteractableComponent>().transform.position);
				Press(KeyCode.E);
				Assert.Contains("LoreFictionPopupVisible", GameManagerComponent.sSingleton.pGameStateManagerHFSM.pHFSM.GetActiveStateNames());
				Transform popup = Priterix.Objects.LoreFictionPopUp.sSingleton.transform;
				Assert.StartsWith("(Lore ", popup.Find("content_text").GetComponent<UnityEngine.UI.Text>().text);
				Assert.True(GameManagerComponent.sSingleton.pIsPaused);
				Press(KeyCode.X);
				Assert.False(popup.GetComponent<Canvas>().enabled);
				Assert.False(GameManagerComponent.sSingleton.pIsPaused);
				GameFlowInterface.Scenes.Playing.PlayerDied();
				Engine.Frames(120);

				Assert.Null(SollaDorComponent.sSingleton.GetActiveNarrative("Lore room"));
			}
			finally
			{
				Quit(scene);
			}
		}
	}
}
