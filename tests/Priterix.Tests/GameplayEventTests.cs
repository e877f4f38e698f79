using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Priterix.Boot;
using Priterix.GameManager;
using Priterix.Inventory;
using Priterix.InRunMinorEvents;
using Priterix.LevelGeneration;
using Priterix.Loot;
using Priterix.Player;
using Priterix.SollaDor;
using Xunit;

namespace Priterix.Tests
{
	// Issue 17's gameplay events: in a Cave level labelled for gameplay events, the gambler and the sequence puzzle wake
	// in rooms of their own, which the player discovers as he comes near.
	public class GameplayEventTests
	{
		// The start program's game, its engine seeded, from the morning into the Cave's first level labelled for gameplay
		// events, with the father.
		static BootScene StartInLabelledCave(int seed)
		{
			Engine.NewScene();
			File.Delete(Path.Combine(Application.persistentDataPath, "save.sav"));
			UnityEngine.Random.InitState(seed);
			BootScene scene = new BootScene() { pLevelLabels = new List<LevelLabelEnum> { LevelLabelEnum.GamePlayEvent } };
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
			BootScene scene = StartInLabelledCave(1);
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
			BootScene scene = StartInLabelledCave(5);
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
	}
}
