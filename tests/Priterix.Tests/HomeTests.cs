using System.Collections.Generic;
using System.IO;
using Priterix.Boot;
using Priterix.Castle;
using Priterix.GameManager;
using Priterix.Home;
using Priterix.King;
using Priterix.Morta;
using Priterix.Player;
using Priterix.Stat;
using Priterix.UI;
using Priterix.Workshop;
using Valrarel.Data;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Priterix.Tests
{
	// The home, reached through the splash and the start screen as the start program builds it.
	public class HomeTests
	{
		static string States()
		{
			return GameManagerComponent.sSingleton.pGameStateManagerHFSM.pHFSM.GetActiveStateNames();
		}

		// With the Cave open (the story opens it), the home goes by the keys alone from the morning to the Cave's level:
		// the accept key on the fireplace takes the family down to the den, the right arrow highlights the Cave's portal,
		// whose accept opens the character select menu on the last selected character; accept there highlights the
		// play button, and accept on it starts the run once the menu has slid out.
		[Fact]
		public void DenPortalOfAnOpenPlaceLeadsWithTheKeysThroughTheCharacterSelectIntoItsLevel()
		{
			BootScene scene = StartWithTheCaveOpen();
			try
			{
				Press(KeyCode.E);
				Assert.Equal(ManorPartEnum.Den, ManorComponent.sSingleton.pActiveWard);
				Press(KeyCode.RightArrow);
				Press(KeyCode.E);
				Assert.Contains("Character select menu visible", States());
				Assert.True(CharacterSelectMenu.sSingleton.GetComponent<Canvas>().enabled);
				Press(KeyCode.E);
				Press(KeyCode.E);

				Assert.Contains("Playing state", States());
				Assert.Equal(BootScene.kCaveScene, UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
				Assert.Equal(PlayerCharacterEnum.FATHER, GameManagerComponent.sSingleton.GetPlayers()[0].pPlayerDescription.pPlayerCharacterEnum);
			}
			finally
			{
				Engine.Quit(scene);
			}
		}

		// A saved profile with the Cave open (the story opens it), started again into the home's morning.
		static BootScene StartWithTheCaveOpen()
		{
			BootScene first = Engine.StartAtMorning();
			ProfileDataComponent.sSingleton.UnlockPlace(MortaPlacesEnum.Cave);
			GameManagerComponent.sSingleton.Save();
			Engine.Quit(first);
			return Restart();
		}

		// The game started again on the saved profile, into the home's morning.
		static BootScene Restart()
		{
			BootScene scene = new BootScene();
			scene.Start();
			Engine.Frames(250);
			Press(KeyCode.Mouse0);
			Engine.Frames(60);
			Assert.Contains("Morning", States());
			return scene;
		}

		// In the den, the Cave's portal opens the character select menu on the father; the right arrow highlights each
		// playable character in turn (Mark isn't offered) and accept shows him; accept on the one shown highlights the play
		// button, whose accept starts the Cave's level with him.
		[Fact]
		public void EachPlayableCharacterIsChosenWithTheArrowsAndTheLastPlaysTheCave()
		{
			BootScene scene = StartWithTheCaveOpen();
			try
			{
				Press(KeyCode.E);
				Press(KeyCode.RightArrow);
				Press(KeyCode.E);
				List<PlayerCharacterEnum> chosen = new List<PlayerCharacterEnum>();
				for (int i = 0; i < 4; ++i)
				{
					Press(KeyCode.RightArrow);
					Press(KeyCode.E);
					chosen.Add(CharacterSelectMenu.sSingleton.pSelectedCharacterEnum);
				}
				Press(KeyCode.E);
				Press(KeyCode.E);

				Assert.Equal(new[] { PlayerCharacterEnum.SON_02, PlayerCharacterEnum.DAUGHTER_01, PlayerCharacterEnum.DAUGHTER_02, PlayerCharacterEnum.COUSIN }, chosen);
				Assert.Contains("Playing state", States());
				Assert.IsType<Cousin>(GameManagerComponent.sSingleton.GetPlayers()[0]);
			}
			finally
			{
				Engine.Quit(scene);
			}
		}

		// What a profile holds survives a restart: the schematic Kevin wears in his first slot, the inventory's parts and
		// souls, the schematic's level, which puts it in the character select menu's inventory tab (T), and the father's
		// experience, which gives his level.
		[Fact]
		public void EquipmentAndInventorySurviveARestart()
		{
			BootScene first = Engine.StartAtMorning();
			Priterix.Loot.LootStaticDataContainer loot = Priterix.Loot.LootStaticDataContainer.sSingleton;
			SchematicInventoryItemAsset ring = loot.pSchematicInventoryItemAsset[1];
			Priterix.Inventory.InventoryComponent.sSingleton.AddItem(ring, 1);
			Priterix.Inventory.InventoryComponent.sSingleton.AddItem(loot.pCommonPartInventoryAsset, 3);
			Priterix.Inventory.InventoryComponent.sSingleton.AddItem(loot.pSoulInventoryAsset, 2);
			ring.pItemLevel = 1;
			ProfileDataComponent.sSingleton.AddXPDirect(PlayerCharacterEnum.FATHER, 10);
			GameFlowInterface.Scenes.Home.ShowCharacterSelectionMenu(MortaPlacesEnum.Cave);
			CharacterSelectMenu.sSingleton.pSelectedCharacterEnum = PlayerCharacterEnum.SON_02;
			CharacterEquipmentSlotsManager.sSingleton.StartJoysticSelection(ring);
			CharacterEquipmentSlotsManager.sSingleton.pSlots[0].Selected();
			GameManagerComponent.sSingleton.Save();
			Engine.Quit(first);
			BootScene scene = Restart();
			try
			{
				loot = Priterix.Loot.LootStaticDataContainer.sSingleton;
				Priterix.Inventory.InventoryComponent inventory = Priterix.Inventory.InventoryComponent.sSingleton;
				CharacterEquipementData kevin = ProfileDataComponent.sSingleton.GetCharacterEquipment(PlayerCharacterEnum.SON_02);

				Assert.Same(loot.pSchematicInventoryItemAsset[1], kevin.ItemSlot1);
				Assert.Null(ProfileDataComponent.sSingleton.GetCharacterEquipment(PlayerCharacterEnum.FATHER).ItemSlot1);
				Assert.Equal(1, loot.pSchematicInventoryItemAsset[1].pItemLevel);
				Assert.Equal(1, inventory.GetItemCount(loot.pSchematicInventoryItemAsset[1]));
				Assert.Equal(3, inventory.GetItemCount(loot.pCommonPartInventoryAsset));
				Assert.Equal(2, inventory.GetItemCount(loot.pSoulInventoryAsset));
				Assert.Equal(2f, StatStaticDataContainer.sSingleton.GetPlayerStat(PlayerCharacterEnum.FATHER, StatEnum.Level).GetValue());
				GameFlowInterface.Scenes.Home.ShowCharacterSelectionMenu(MortaPlacesEnum.Cave);
				Press(KeyCode.T);
				Assert.Same(loot.pSchematicInventoryItemAsset[1], BootScene.Get<CharacterSelectInventoryTab>(CharacterSelectMenu.sSingleton, "inventory_tab_manager_").pFirstItem.pSchematic);
			}
			finally
			{
				Engine.Quit(scene);
			}
		}

		// Presses a key for a frame, then lets the game go on for a second and a half.
		static void Press(KeyCode key)
		{
			Input.SetKey(key, true);
			Engine.Frames(1);
			Input.SetKey(key, false);
			Engine.Frames(90);
		}

		// The tab keys switch the menu's tabs (R goes back: description, inventory, upgrade). With the experience of level 2
		// won (one point), the down arrow goes to the father's first upgrade node, which raises its tooltip after its time,
		// the increase key (I) stages the point there and no second; accept goes to the play button (the tooltip goes),
		// whose accept spends the staged point and starts the run.
		[Fact]
		public void TabKeysSwitchTabsAndTheUpgradeTabStagesPointsThatPlayConfirms()
		{
			BootScene scene = StartWithTheCaveOpen();
			try
			{
				SerializableStatAsset points = (SerializableStatAsset)StatStaticDataContainer.sSingleton.GetPlayerStat(PlayerCharacterEnum.FATHER, StatEnum.AbilityPoints);
				ProfileDataComponent.sSingleton.AddXPDirect(PlayerCharacterEnum.FATHER, 10, 1f);
				PlayableCharacterUpgradeMenu upgrades = BootScene.Get<PlayableCharacterUpgradeMenu>(CharacterSelectMenu.sSingleton, "upgrade_tab_manager_");
				GameObject description = BootScene.Get<GameObject>(CharacterSelectMenu.sSingleton, "description_tab_parent_");
				Press(KeyCode.E);
				Press(KeyCode.RightArrow);
				Press(KeyCode.E);
				Press(KeyCode.R);
				bool description_shown = description.activeSelf;
				Press(KeyCode.R);
				bool description_hidden = !description.activeSelf;
				Press(KeyCode.R);
				Assert.True(upgrades.gameObject.activeSelf);
				Press(KeyCode.DownArrow);
				Press(KeyCode.I);
				Press(KeyCode.I);
				int staged = upgrades.pSpendCandidate;
				Text tooltip = BootScene.Get<Text>(TooltipComponent.sSingleton, "text_");
				string raised = tooltip.transform.parent.gameObject.activeSelf ? tooltip.text : null;
				Press(KeyCode.E);
				bool lowered = !tooltip.transform.parent.gameObject.activeSelf;
				Press(KeyCode.E);

				Assert.True(description_shown && description_hidden);
				Assert.Equal(1, staged);
				Assert.Equal("John_HP", raised);
				Assert.True(lowered);
				Assert.Equal(0f, points.GetValue());
				Assert.Equal(1f, upgrades.buttons[0].pData.stat.GetValue());
				Assert.Contains("Playing state", States());
			}
			finally
			{
				Engine.Quit(scene);
			}
		}

		// At level 4 (three points, three ranks open) the increase key stages the first node up to its cap: its remove
		// button stays shown and usable, so that the mouse can take the staged points back.
		[Fact]
		public void PointsStagedUpToTheLevelCapKeepTheRemoveButton()
		{
			BootScene scene = StartWithTheCaveOpen();
			try
			{
				ProfileDataComponent.sSingleton.AddXPDirect(PlayerCharacterEnum.FATHER, 60, 1f);
				PlayableCharacterUpgradeMenu upgrades = BootScene.Get<PlayableCharacterUpgradeMenu>(CharacterSelectMenu.sSingleton, "upgrade_tab_manager_");
				Press(KeyCode.E);
				Press(KeyCode.RightArrow);
				Press(KeyCode.E);
				Press(KeyCode.DownArrow);
				Press(KeyCode.I);
				Press(KeyCode.I);
				Press(KeyCode.I);
				Button remove = BootScene.Get<Button>(upgrades.buttons[0], "remove_button_");

				Assert.Equal(3, upgrades.buttons[0].pCandidPoints);
				Assert.True(remove.gameObject.activeSelf && remove.interactable);
			}
			finally
			{
				Engine.Quit(scene);
			}
		}

		[Fact]
		public void SchematicGoesInTheChosenSlotAndNotInBoth()
		{
			BootScene scene = Engine.StartAtMorning();
			try
			{
				SchematicInventoryItemAsset ring = Priterix.Loot.LootStaticDataContainer.sSingleton.pSchematicInventoryItemAsset[0];
				GameFlowInterface.Scenes.Home.ShowCharacterSelectionMenu(MortaPlacesEnum.Cave);
				List<CharacterEquipmentSlotComponent> slots = CharacterEquipmentSlotsManager.sSingleton.pSlots;

				CharacterEquipmentSlotsManager.sSingleton.StartJoysticSelection(ring);
				slots[1].Selected();
				CharacterEquipmentSlotsManager.sSingleton.StartJoysticSelection(ring);
				slots[0].Selected();

				CharacterEquipementData equipment = ProfileDataComponent.sSingleton.GetCharacterEquipment(CharacterSelectMenu.sSingleton.pSelectedCharacterEnum);
				Assert.Same(ring, equipment.ItemSlot2);
				Assert.Null(equipment.ItemSlot1);
				Assert.Same(ring, slots[1].pSchematic);
				Assert.Null(slots[0].pSchematic);
			}
			finally
			{
				Engine.Quit(scene);
			}
		}

		// A home event that ends the day: the home's cutscene, then the day pass sequence from the morning's event;
		// when the sequence finishes the home is back at its morning.
		[Fact]
		public void DayPassFromAHomeEventEndsInTheMorning()
		{
			BootScene scene = Engine.StartAtMorning();
			try
			{
				GameFlowInterface.Scenes.Home.RequestHomeCutscene();
				GameFlowInterface.Scenes.Home.RequestDayPass(DayPassSequenceStateEnum.Morning);
				Engine.Frames(2);
				string day_pass = States();
				Engine.Frames(120);

				Assert.Contains("Day pass", day_pass);
				Assert.Contains("Morning", States());
			}
			finally
			{
				Engine.Quit(scene);
			}
		}

		// A schematic found in a run (put in the inventory as its pickup does) shows the equipment cabinet in the home that
		// the run goes back to: at the morning the right arrow highlights the cabinet and accept opens the workshop menu on
		// the schematic, the down arrow goes to the purchase button whose accept upgrades it with the parts (the item table's
		// row 1: two common parts and a rare one), and the cancel key saves and closes the menu. The camera stays on the
		// house while the menu shows.
		[Fact]
		public void EquipmentsCabinetOpensTheWorkshopWithTheKeysAndCancelClosesIt()
		{
			BootScene scene = Engine.StartInCave();
			try
			{
				Priterix.Loot.LootStaticDataContainer loot = Priterix.Loot.LootStaticDataContainer.sSingleton;
				SchematicInventoryItemAsset ring = loot.pSchematicInventoryItemAsset[0];
				Priterix.Inventory.InventoryComponent inventory = Priterix.Inventory.InventoryComponent.sSingleton;
				inventory.AddItem(ring, 1);
				inventory.AddItem(loot.pCommonPartInventoryAsset, 2);
				inventory.AddItem(loot.pRarePartInventoryAsset, 1);
				GameFlowInterface.Scenes.GoToHome();
				Engine.Frames(60);
				Press(KeyCode.E);
				Engine.Frames(240);
				Assert.Contains("Morning", States());

				Press(KeyCode.RightArrow);
				Vector3 house = Priterix.CameraManager.CameraManagerComponent.sSingleton.GetCurrentTransformPosition();
				Press(KeyCode.E);
				Assert.Contains("Equipments menu visible", States());
				Assert.True(Vector2.Distance(house, Priterix.CameraManager.CameraManagerComponent.sSingleton.GetCurrentTransformPosition()) < 1f);
				Assert.True(WorkshopMenuManager.sSingleton.GetComponent<Canvas>().enabled);
				Assert.Same(WorkshopMenuManager.sSingleton, UIManager.sSingleton.pActiveMenu);
				Press(KeyCode.DownArrow);
				Press(KeyCode.E);
				Assert.Equal(1, ring.pItemLevel);
				Assert.Equal(0, inventory.GetItemCount(loot.pCommonPartInventoryAsset));

				Press(KeyCode.X);
				Assert.Contains("No menu", States());
				Assert.False(WorkshopMenuManager.sSingleton.GetComponent<Canvas>().enabled);
				Assert.Same(HomeLoiteringManager.sSingleton, UIManager.sSingleton.pActiveMenu);
			}
			finally
			{
				Engine.Quit(scene);
			}
		}

		// The workshop's upgrade of a schematic takes its level's parts (the item table's columns 10-12 for level 0, 13-15
		// for level 1, by the schematic's row), is refused with nothing taken when the parts are short, and stops at level 3.
		[Fact]
		public void SchematicUpgradeTakesItsLevelsPartsUpToLevelThree()
		{
			Engine.NewScene();
			BootScene scene = new BootScene();
			scene.Build();
			try
			{
				Priterix.Loot.LootStaticDataContainer loot = Priterix.Loot.LootStaticDataContainer.sSingleton;
				Priterix.Inventory.InventoryComponent inventory = Priterix.Inventory.InventoryComponent.sSingleton;
				inventory.AddItem(loot.pCommonPartInventoryAsset, 3);
				inventory.AddItem(loot.pRarePartInventoryAsset, 1);
				SchematicInventoryItemAsset ring = loot.pSchematicInventoryItemAsset[0];

				Assert.True(ProfileDataComponent.sSingleton.PurchaseUpgradeItem(ring));
				Assert.False(ProfileDataComponent.sSingleton.PurchaseUpgradeItem(ring));

				Assert.Equal(1, ring.pItemLevel);
				Assert.Equal(1, inventory.GetItemCount(loot.pCommonPartInventoryAsset));
				Assert.Equal(0, inventory.GetItemCount(loot.pRarePartInventoryAsset));
				ring.pItemLevel = 3;
				Assert.False(ProfileDataComponent.sSingleton.PurchaseUpgradeItem(ring));
				Assert.Equal(3, ring.pItemLevel);
			}
			finally
			{
				Engine.Quit(scene);
			}
		}

		// The cheat's Ctrl+U shows the upgrade menu's own view (the state's menu, not the character select's tab) on the
		// last chosen character; a click on its exit button, which the screen-space canvas's raycaster finds under the
		// mouse, closes it. In the Cave the same.
		[Fact]
		public void CheatCtrlUShowsTheUpgradeMenuAndItsExitButtonClosesIt()
		{
			BootScene scene = Engine.StartAtMorning();
			try
			{
				foreach (KeyCode key in new[] { KeyCode.C, KeyCode.H, KeyCode.E, KeyCode.A, KeyCode.T, KeyCode.U })
				{
					Input.SetKey(KeyCode.LeftControl, key == KeyCode.U);
					Input.SetKey(key, true);
					Engine.Frames(1);
					Input.SetKey(key, false);
					Engine.Frames(1);
				}
				Input.SetKey(KeyCode.LeftControl, false);
				PlayableCharacterUpgradeMenu menu = PlayableCharacterUpgradeMenu.sSingleton;
				string shown = States();
				bool visible = menu.gameObject.activeInHierarchy && menu.GetComponent<Canvas>().enabled && menu.buttons[0].gameObject.activeSelf;
				Input.mousePosition = new Vector3(1760f, 940f, 0f);
				Press(KeyCode.Mouse0);
				Input.mousePosition = Vector3.zero;

				Assert.NotSame(BootScene.Get<PlayableCharacterUpgradeMenu>(CharacterSelectMenu.sSingleton, "upgrade_tab_manager_"), menu);
				Assert.Contains("Character upgrade visible", shown);
				Assert.True(visible);
				Assert.Contains("No menu", States());
				Assert.False(menu.gameObject.activeSelf);

				// In a level, the state shows the level scene's own view, the home's gone with the home; its exit closes it.
				GameFlowInterface.Scenes.Home.GoToMorta(PlayerCharacterEnum.FATHER, MortaPlacesEnum.Cave);
				Engine.Frames(120);
				Input.SetKey(KeyCode.LeftControl, true);
				Press(KeyCode.U);
				Input.SetKey(KeyCode.LeftControl, false);
				shown = States();
				Input.mousePosition = new Vector3(1760f, 940f, 0f);
				Press(KeyCode.Mouse0);
				Input.mousePosition = Vector3.zero;

				Assert.Contains("Character upgrade visible", shown);
				Assert.Contains("Playing state| No menu", States());
				Assert.False(PlayableCharacterUpgradeMenu.sSingleton.gameObject.activeSelf);
			}
			finally
			{
				Engine.Quit(scene);
			}
		}

		// The pointer resting on an upgrade node of the character select raises its tooltip after its time (the node's
		// raiser takes the pointer's entering, through the menu canvas's raycaster); leaving it hides the tooltip.
		[Fact]
		public void PointerRestingOnAnUpgradeNodeRaisesItsTooltipAndLeavingHidesIt()
		{
			BootScene scene = StartWithTheCaveOpen();
			try
			{
				Press(KeyCode.E);
				Press(KeyCode.RightArrow);
				Press(KeyCode.E);
				PlayableCharacterUpgradeMenu upgrades = BootScene.Get<PlayableCharacterUpgradeMenu>(CharacterSelectMenu.sSingleton, "upgrade_tab_manager_");
				Text tooltip = BootScene.Get<Text>(TooltipComponent.sSingleton, "text_");
				Input.mousePosition = upgrades.buttons[0].transform.position;
				Engine.Frames(60);
				bool early = tooltip.transform.parent.gameObject.activeSelf;
				Engine.Frames(60);
				string raised = tooltip.transform.parent.gameObject.activeSelf ? tooltip.text : null;
				Input.mousePosition = new Vector3(300f, 300f, 0f);
				Engine.Frames(1);
				Input.mousePosition = Vector3.zero;

				Assert.False(early);
				Assert.Equal("John_HP", raised);
				Assert.False(tooltip.transform.parent.gameObject.activeSelf);
			}
			finally
			{
				Engine.Quit(scene);
			}
		}
	}
}
