/*
 * Drives the cheat component with simulated key presses in a scene that holds only a disabled game
 * manager and the cheat component. Typing C, H, E, A, T in time unlocks right shift plus D as a
 * switch for the game manager's debug text. A long pause while typing leaves the switch locked.
 * Once the word is typed, holding L while pressing C or R puts common or rare parts into the
 * inventory.
 */
using UnityEngine;
using Priterix.GameManager;
using Priterix.Inventory;
using Priterix.Loot;
using Priterix.King;
using Xunit;

namespace Priterix.Tests
{
	public class CheatTests
	{
		/// <summary>
		/// Holds all the given keys down together for one frame, then releases them and runs one
		/// more frame, so each call reads as one press and its release before the next call starts.
		/// </summary>
		static void Press(params KeyCode[] keys)
		{
			foreach (KeyCode key in keys)
			{
				Input.SetKey(key, true);
			}
			Engine.Frames(1);
			foreach (KeyCode key in keys)
			{
				Input.SetKey(key, false);
			}
			Engine.Frames(1);
		}

		static GameManagerComponent MakeGame()
		{
			Engine.NewScene();
			GameObject managers = new GameObject("Managers");
			// Only the game manager's answers are used here: its own start is GameFlowTests'.
			GameManagerComponent game = managers.AddComponent<GameManagerComponent>();
			game.enabled = false;
			managers.AddComponent<CheatComponent>();
			Engine.Frames(1);
			return game;
		}

		[Fact]
		public void TypingCheatUnlocksTheDebugTextToggle()
		{
			GameManagerComponent game = MakeGame();
			bool before = game.pIsDebugTextEnabled;

			// Right shift with D before the word is typed is expected to leave the debug text as
			// it was.
			Input.SetKey(KeyCode.RightShift, true);
			Press(KeyCode.D);
			Assert.Equal(before, game.pIsDebugTextEnabled);

			Input.SetKey(KeyCode.RightShift, false);
			Press(KeyCode.C);
			Press(KeyCode.H);
			Press(KeyCode.E);
			Press(KeyCode.A);
			Press(KeyCode.T);
			Input.SetKey(KeyCode.RightShift, true);
			Press(KeyCode.D);
			Input.SetKey(KeyCode.RightShift, false);
			Assert.Equal(!before, game.pIsDebugTextEnabled);
		}

		[Fact]
		public void CheatTypedTooSlowlyStaysOff()
		{
			GameManagerComponent game = MakeGame();
			bool before = game.pIsDebugTextEnabled;

			Press(KeyCode.C);
			Press(KeyCode.H);
			Press(KeyCode.E);
			Press(KeyCode.A);
			// Twenty frames of 0.3 seconds put six seconds between A and T, and that gap is
			// expected to lose the typed word.
			Engine.Frames(20, 0.3f);
			Press(KeyCode.T);
			Input.SetKey(KeyCode.RightShift, true);
			Press(KeyCode.D);
			Input.SetKey(KeyCode.RightShift, false);
			Assert.Equal(before, game.pIsDebugTextEnabled);
		}

		[Fact]
		public void LHeldWithCOrRAddsPartsToTheInventory()
		{
			MakeGame();
			GameObject data = new GameObject("Data");
			InventoryComponent inventory = data.AddComponent<InventoryComponent>();
			LootStaticDataContainer loot = data.AddComponent<LootStaticDataContainer>();
			InventoryItemHandle common = ScriptableObject.CreateInstance<InventoryItemHandle>();
			InventoryItemHandle rare = ScriptableObject.CreateInstance<InventoryItemHandle>();
			Engine.Fill(loot, "common_part_inventory_asset", common);
			Engine.Fill(loot, "rare_part_inventory_asset", rare);
			foreach (KeyCode key in new[] { KeyCode.C, KeyCode.H, KeyCode.E, KeyCode.A, KeyCode.T })
			{
				Press(key);
			}

			// With the word typed, each press of C while L is held is expected to add 10 common
			// parts, and each press of R one rare part.
			Input.SetKey(KeyCode.L, true);
			Press(KeyCode.C);
			Press(KeyCode.R);
			Input.SetKey(KeyCode.L, false);
			Engine.Frames(1);
			Assert.Equal(10, inventory.GetItemCount(common));
			Assert.Equal(1, inventory.GetItemCount(rare));
		}
	}
}
