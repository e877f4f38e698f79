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
using Xunit;

namespace Priterix.Tests
{
	// Job 3: the home, reached through the splash and the start screen as the start program builds it.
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
			BootScene first = Engine.StartAtMorning();
			ProfileDataComponent.sSingleton.UnlockPlace(MortaPlacesEnum.Cave);
			GameManagerComponent.sSingleton.Save();
			Engine.Quit(first);
			BootScene scene = new BootScene();
			scene.Start();
			try
			{
				Engine.Frames(250);
				Press(KeyCode.Mouse0);
				Engine.Frames(60);
				Assert.Contains("Morning", States());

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

		// Presses a key for a frame, then lets the game go on for a second and a half.
		static void Press(KeyCode key)
		{
			Input.SetKey(key, true);
			Engine.Frames(1);
			Input.SetKey(key, false);
			Engine.Frames(90);
		}

		[Fact]
		public void UpgradeTabStagesNoMorePointsThanTheCharacterHasAndPlayConfirmsThem()
		{
			BootScene scene = Engine.StartAtMorning();
			try
			{
				// One upgrade node for the father, three ranks open from level 1.
				SerializableStatAsset rank = Engine.Fill(ScriptableObject.CreateInstance<SerializableStatAsset>(), "default_value_", StatNodeReference.CreateConstMode(0f));
				PlayableCharacterUpgradeData data = ScriptableObject.CreateInstance<PlayableCharacterUpgradeData>();
				Engine.Fill(data, "character_enum_", PlayerCharacterEnum.FATHER);
				Engine.Fill(data, "playerUpgrade_list_", new List<PlayableCharacterUpgradeData.PlayerUpgradeDataCollection>
				{
					new PlayableCharacterUpgradeData.PlayerUpgradeDataCollection { unlock_lvls_ = new[] { 1, 1, 1 }, stat = rank },
				});
				Engine.Fill(new GameObject("Cargo").AddComponent<CargoComponent>(), "playable_character_upgrades_", new List<PlayableCharacterUpgradeData> { data });
				PlayableCharacterUpgradeMenu upgrades = BootScene.Get<PlayableCharacterUpgradeMenu>(CharacterSelectMenu.sSingleton, "upgrade_tab_manager_");
				GameObject node = new GameObject("Node");
				node.transform.SetParent(upgrades.transform);
				PlayableCharacterUpgradeButton button = BootScene.FillAssets(node.AddComponent<PlayableCharacterUpgradeButton>());
				upgrades.buttons = new List<PlayableCharacterUpgradeButton> { button };
				SerializableStatAsset points = (SerializableStatAsset)StatStaticDataContainer.sSingleton.GetPlayerStat(PlayerCharacterEnum.FATHER, StatEnum.AbilityPoints);
				points.AddValue(2f);

				GameFlowInterface.Scenes.Home.ShowCharacterSelectionMenu(MortaPlacesEnum.Cave);
				CharacterSelectMenu.sSingleton.UpgradeTab_ButtonPushed(null, null);
				button.AddButtonClicked();
				button.AddButtonClicked();
				button.AddButtonClicked();

				Assert.Equal(2, upgrades.pSpendCandidate);
				Assert.Equal(0, upgrades.pAvailablePoints);

				CharacterSelectMenu.sSingleton.PlayButtonPushed(null, null);

				Assert.Equal(0f, points.GetValue());
				Assert.Equal(2f, rank.GetValue());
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
				SchematicInventoryItemAsset ring = ScriptableObject.CreateInstance<SchematicInventoryItemAsset>();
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
		// the schematic, a click on the purchase button upgrades it with the parts (the table's row 1: two common parts and
		// a rare one), and the cancel key saves and closes the menu.
		[Fact]
		public void EquipmentsCabinetOpensTheWorkshopWithTheKeysAndCancelClosesIt()
		{
			BootScene scene = Engine.StartInCave();
			try
			{
				Priterix.Loot.LootStaticDataContainer loot = Priterix.Loot.LootStaticDataContainer.sSingleton;
				loot.item_CSV_asset = Engine.Fill(ScriptableObject.CreateInstance<CSVAsset>(), "csv_file_asset_", new TextAsset("0, 10, 11, 12, 13, 14, 15\n1, 2, 1, 0, 1, 1, 0\n"));
				SchematicInventoryItemAsset ring = Engine.Fill(ScriptableObject.CreateInstance<SchematicInventoryItemAsset>(), "item_row_", 1);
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
				Press(KeyCode.E);
				Assert.Contains("Equipments menu visible", States());
				Assert.True(WorkshopMenuManager.sSingleton.GetComponent<Canvas>().enabled);
				Assert.Same(WorkshopMenuManager.sSingleton, UIManager.sSingleton.pActiveMenu);
				GameObject purchase = BootScene.Get<RectTransform>(WorkshopMenuManager.sSingleton, "purchase_button_").gameObject;
				UnityEngine.EventSystems.ExecuteEvents.Execute(purchase, new UnityEngine.EventSystems.PointerEventData(null), UnityEngine.EventSystems.ExecuteEvents.pointerClickHandler);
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

		// The workshop's upgrade of a schematic takes its level's parts (table columns 10-12 for level 0, 13-15 for
		// level 1, by the schematic's row), is refused with nothing taken when the parts are short, and stops at level 3.
		[Fact]
		public void SchematicUpgradeTakesItsLevelsPartsUpToLevelThree()
		{
			Engine.NewScene();
			BootScene scene = new BootScene();
			scene.Build();
			try
			{
				Priterix.Loot.LootStaticDataContainer loot = Priterix.Loot.LootStaticDataContainer.sSingleton;
				loot.item_CSV_asset = Engine.Fill(ScriptableObject.CreateInstance<CSVAsset>(), "csv_file_asset_", new TextAsset("0, 10, 11, 12, 13, 14, 15\n1, 2, 1, 0, 1, 1, 0\n"));
				Priterix.Inventory.InventoryComponent inventory = Priterix.Inventory.InventoryComponent.sSingleton;
				inventory.AddItem(loot.pCommonPartInventoryAsset, 3);
				inventory.AddItem(loot.pRarePartInventoryAsset, 1);
				SchematicInventoryItemAsset ring = Engine.Fill(ScriptableObject.CreateInstance<SchematicInventoryItemAsset>(), "item_row_", 1);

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
	}
}
