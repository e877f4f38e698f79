// The home's character select menu and the characters' upgrade trees, built in code the way the engine's loader builds
// them from the home scene's file and the cargo's data assets.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Valrarel;
using Valrarel.Data;
using Valrarel.Events;
using Priterix.Castle;
using Priterix.King;
using Priterix.Player;
using Priterix.Stat;
using Priterix.UI;

namespace Priterix.Boot
{
	public partial class BootScene
	{
		#region Character select
		// The characters that can start a run, in the menu's order. Mark (SON_01) isn't offered: his HFSM is built of the
		// father's states, which take a Father.
		private static readonly PlayerCharacterEnum[] kPlayableCharacters = { PlayerCharacterEnum.FATHER, PlayerCharacterEnum.SON_02, PlayerCharacterEnum.DAUGHTER_01, PlayerCharacterEnum.DAUGHTER_02, PlayerCharacterEnum.COUSIN };
		private static readonly string[] kPlayableNames = { "John", "Kevin", "Linda", "Lucy", "Cousin" };

		// The character select menu, shown over the home before going to a place of Morta: a button a playable character (its
		// name and its description tab's text, a placeholder) in a row (the left and right arrows go from one to the next), the
		// tabs (T and R switch them), the upgrade tab's nodes below the row, and the two equipment slots that each take a
		// schematic of the workshop. It opens on its upgrade tab, the first of its tab keys' round. Its elements lie a hundred
		// pixels or more apart about the screen's centre, where its raycaster finds them under the mouse.
		private void BuildCharacterSelect(Transform parent)
		{
			GameObject character_select = new GameObject("Character select menu", typeof(Canvas), typeof(GraphicRaycaster));
			character_select.transform.SetParent(parent);
			character_select.GetComponent<Canvas>().enabled = false;
			character_select.SetActive(false);
			CharacterSelectMenu menu = character_select.AddComponent<CharacterSelectMenu>();
			List<CharacterSelectButton> buttons = new List<CharacterSelectButton>();
			for (int i = 0; i < kPlayableCharacters.Length; ++i)
			{
				GameObject character = new GameObject(kPlayableNames[i], typeof(RectTransform));
				character.transform.SetParent(character_select.transform);
				CharacterSelectButton button = FillAssets(Fill(Fill(Fill(character.AddComponent<CharacterSelectButton>(), "player_character_enum_", kPlayableCharacters[i]), "nameString", kPlayableNames[i]), "description", "(" + kPlayableNames[i] + "'s description: placeholder)"));
				Get<Image>(button, "icon").sprite = BlankSprite(64);
				ButtonUIController look = FillAssets(Fill(character.AddComponent<ButtonUIController>(), "target_ui_controller_", button));
				character.transform.position = new Vector3(i * 200f, 400f, 0f);
				Fill(Fill(Get<UIElement>(button, "ui_element_"), "controller_", look), "navigations_", new List<UINavigationData>());
				if (i > 0)
				{
					Link(Get<UIElement>(buttons[i - 1], "ui_element_"), Get<UIElement>(button, "ui_element_"));
				}
				buttons.Add(button);
			}
			Fill(menu, "buttons_", buttons);
			Fill(menu, "closest_to_tabs_character_", buttons[0]);
			string[] handlers = { "InventoryTab_ButtonPushed", "UpgradeTab_ButtonPushed", "DescriptionTab_ButtonPushed", "PlayButtonPushed" };
			string[] tabs = { "inventory_tab_button_", "upgrade_tab_button_", "description_tab_button_", "play_button_" };
			for (int i = 0; i < tabs.Length; ++i)
			{
				// Each tab's look wraps the button whose selection shows its tab; the play button's starts the run.
				GameObject button = new GameObject(tabs[i].Trim('_'), typeof(RectTransform));
				button.transform.SetParent(character_select.transform);
				ButtonUIController look = FillAssets(button.AddComponent<ButtonUIController>());
				UIElement element = Fill(Fill(button.AddComponent<UIElement>(), "controller_", look), "navigations_", new List<UINavigationData>());
				SimpleButtonUIController target = Fill(Fill(button.AddComponent<SimpleButtonUIController>(), "ui_element_", element), "menu_component_", menu);
				Get<ValrarelEvent>(target, "on_selected_").AddTarget(new ValrarelEventTarget(menu, handlers[i]));
				Fill(menu, tabs[i], Fill(look, "target_ui_controller_", target));
			}
			// The menu's animation: when it has slid out, it goes on to the place chosen.
			Animator animator = character_select.AddComponent<Animator>();
			AnimatorOverrideController clips = new AnimatorOverrideController();
			clips["Exiting"] = EventClip("Exiting", 0.5f, "CloseAnimation_EndEventHandler");
			animator.runtimeAnimatorController = clips;
			// The menu's camera handle, which takes the shown camera's place while the menu shows, lies in the home's world, not
			// on the menu's screen-space canvas.
			GameObject camera = new GameObject("Character select camera");
			camera.transform.SetParent(parent);
			Fill(menu, "camera_handle_", FillAssets(camera.AddComponent<Priterix.CameraManager.CameraHandle>()));
			FillAssets(Fill(menu, "animator_", animator));
			// The description's text lies on its tab, hidden while the menu opens on the upgrade tab.
			GameObject description = Get<GameObject>(menu, "description_tab_parent_");
			Get<Text>(menu, "descriptionText").transform.SetParent(description.transform);
			description.SetActive(false);
			InventoryTab(Get<CharacterSelectInventoryTab>(menu, "inventory_tab_manager_"), buttons, Get<ButtonUIController>(menu, "play_button_").GetComponent<UIElement>());
			UpgradeNodes(Get<PlayableCharacterUpgradeMenu>(menu, "upgrade_tab_manager_"), Get<UIElement>(buttons[0], "ui_element_"));
			List<CharacterEquipmentSlotComponent> slots = new List<CharacterEquipmentSlotComponent>();
			for (int i = 0; i < 2; ++i)
			{
				GameObject slot = new GameObject("Slot " + (i + 1));
				slot.transform.SetParent(character_select.transform);
				CharacterEquipmentSlotComponent slot_component = FillAssets(slot.AddComponent<CharacterEquipmentSlotComponent>());
				Fill(Get<UIElement>(slot_component, "ui_element_"), "controller_", slot_component);
				slots.Add(slot_component);
			}
			Fill(character_select.AddComponent<CharacterEquipmentSlotsManager>(), "slots_", slots);
			character_select.SetActive(true);
			BuildUpgradeMenu(parent);
		}

		// The upgrade menu on its own, which the game manager's `Character upgrade visible` shows (the cheat's Ctrl+U): the
		// last chosen character's nodes and points, and its exit button, which the mouse clicks, top right. It is active in
		// its scene, so that it awakes as the scene loads (at home after the character select's upgrade tab) and is the
		// upgrade menu that the state shows: the home and each level's scene hold one. Its nodes show once it shows them, and
		// its points' text doesn't take the pointer.
		private void BuildUpgradeMenu(Transform parent)
		{
			GameObject view = new GameObject("Character upgrade menu", typeof(Canvas), typeof(GraphicRaycaster));
			view.transform.SetParent(parent);
			PlayableCharacterUpgradeMenu menu = view.AddComponent<PlayableCharacterUpgradeMenu>();
			UpgradeNodes(menu, null);
			menu.buttons.ForEach(node => node.gameObject.SetActive(false));
			Get<Text>(FillAssets(menu), "skill_point_text_").raycastTarget = false;
			GameObject exit = new GameObject("Exit button", typeof(RectTransform));
			exit.transform.SetParent(view.transform);
			exit.transform.position = new Vector3(800f, 400f, 0f);
			exit.AddComponent<Image>();
			UnityEditor.Events.UnityEventTools.AddVoidPersistentListener(exit.AddComponent<Button>().onClick, menu.ExitButtonClicked);
		}

		// The upgrade tab's two nodes, side by side below the first character's button (the down arrow goes to them); the
		// increase and decrease keys (I, D) stage points on the highlighted node, accept goes to the play button. A node's
		// tooltip raiser lies on it, so the pointer resting on its images raises it.
		private void UpgradeNodes(PlayableCharacterUpgradeMenu upgrades, UIElement character)
		{
			upgrades.buttons = new List<PlayableCharacterUpgradeButton>();
			for (int i = 0; i < 2; ++i)
			{
				GameObject node = new GameObject("Node " + i, typeof(RectTransform));
				node.transform.SetParent(upgrades.transform);
				PlayableCharacterUpgradeButton button = Fill(node.AddComponent<PlayableCharacterUpgradeButton>(), "sound_emitter_", Emitters(node, "Sound", 1));
				FillAssets(Fill(button, "tool_tip_", node.AddComponent<TooltipRaiserComponent>()));
				node.transform.position = new Vector3(i * 200f, 200f, 0f);
				UIElement element = Fill(Fill(Get<UIElement>(button, "ui_element_"), "controller_", button), "navigations_", new List<UINavigationData>());
				if (i > 0 || character != null)
				{
					Link(i == 0 ? character : upgrades.buttons[0].GetUIElement(), element);
				}
				upgrades.buttons.Add(button);
			}
		}

		// The inventory tab: a grid of four columns whose slots (made from the slot prefab, one a schematic of a level above 0)
		// lie right of the first two characters and above the play button, the arrow keys going between them.
		private void InventoryTab(CharacterSelectInventoryTab tab, List<CharacterSelectButton> buttons, UIElement play)
		{
			Get<GridLayoutGroup>(tab, "items_parent_").constraintCount = 4;
			Fill(Fill(tab, "edge_character_1_", buttons[0].GetUIElement()), "edge_character_2_", buttons[1].GetUIElement());
			Fill(tab, "play_button_", play);
			// The drag visual shows only while a schematic is dragged.
			Get<Image>(tab, "drag_visual_").gameObject.SetActive(false);
			GameObject holder = new GameObject("Equipment slot (prefab)");
			holder.transform.SetParent(tab.transform);
			holder.SetActive(false);
			GameObject prefab = new GameObject("Equipment slot", typeof(RectTransform));
			prefab.transform.SetParent(holder.transform);
			CharacterSelectEquipableComponent slot = FillAssets(Fill(prefab.AddComponent<CharacterSelectEquipableComponent>(), "tooltip_", prefab.AddComponent<TooltipRaiserComponent>()));
			Fill(Fill(Get<UIElement>(slot, "ui_element_"), "controller_", slot), "navigations_", new List<UINavigationData>());
			Valrarel.Handle.PrefabHandle handle = ScriptableObject.CreateInstance<Valrarel.Handle.PrefabHandle>();
			handle.name = prefab.name;
			handle.Initialize(prefab, false);
			Fill(tab, "equipment_slot_prefab_", handle);
		}

		// Links two elements of a menu both ways; the arrow keys go from one to the other in the direction it lies.
		private static void Link(UIElement from, UIElement to)
		{
			from.navigations_.Add(new UINavigationData { target_ = to });
			to.navigations_.Add(new UINavigationData { target_ = from });
		}

		// The cargo's upgrade trees: two nodes a character whose upgrades the profile keeps (the cousin's tree has none), each
		// a rank open at levels 1, 2 and 3, the second open once the first has a rank. The ranks and the points to spend are
		// the profile's stats, so that they are saved; a character has a point to spend a level past the first.
		private void BuildUpgrades(GameObject managers)
		{
			ProfileDataComponent profile = managers.GetComponent<ProfileDataComponent>();
			string[][] stats = { new[] { "JohnAbilityPoints", "JohnHPUpgradeLevel", "JohnThornDamageUpgradeLevel" },
				new[] { "KevinAbilityPoints", "KevinFrenzyUpgradeLevel", "KevinFanOfKnivesUpgradeLevel" },
				new[] { "LindaAbilityPoints", "LindaHarmonicSlamUpgradeLevel", "LindaExplosiveArrowUpgradeLevel" },
				new[] { "LucyAbilityPoints", "LucyRayOfFireUpgradeLevel", "LucyFireWardUpgradeLevel" } };
			PlayableCharacterUpgradeEnum[][] upgrades = { new[] { PlayableCharacterUpgradeEnum.John_HP, PlayableCharacterUpgradeEnum.John_ShieldThorn },
				new[] { PlayableCharacterUpgradeEnum.Kevin_Frenzy, PlayableCharacterUpgradeEnum.Kevin_FanOfKnives },
				new[] { PlayableCharacterUpgradeEnum.Linda_HarmonicSlam, PlayableCharacterUpgradeEnum.Linda_ExplosiveArrow },
				new[] { PlayableCharacterUpgradeEnum.Lucy_FireRay, PlayableCharacterUpgradeEnum.Lucy_ProtectiveWard } };
			List<PlayableCharacterUpgradeData> trees = new List<PlayableCharacterUpgradeData>();
			for (int c = 0; c < stats.Length; ++c)
			{
				PlayerStatCollection player = managers.GetComponent<StatStaticDataContainer>().GetPlayerStats(kPlayableCharacters[c]);
				StatEquationAsset points_by_level = Fill(ScriptableObject.CreateInstance<StatEquationAsset>(), "parts_", new List<EquationPart>
				{
					Fill(Fill(new EquationPart(), "multiplier_", 1f), "stat_node_", StatNodeReference.CreateRecursiveMode(player.GetStat(StatEnum.Level))),
					Fill(Fill(new EquationPart(), "multiplier_", -1f), "stat_node_", StatNodeReference.CreateConstMode(1f)),
				});
				SerializableStatAsset points = Fill(Get<SerializableStatAsset>(profile, stats[c][0]), "default_value_", StatNodeReference.CreateRecursiveMode(points_by_level));
				Get<List<PlayerStatPair>>(player, "stats_").Find(pair => pair.pPair1 == StatEnum.AbilityPoints).pPair2 = points;
				List<PlayableCharacterUpgradeData.PlayerUpgradeDataCollection> nodes = new List<PlayableCharacterUpgradeData.PlayerUpgradeDataCollection>();
				for (int n = 0; n < 2; ++n)
				{
					nodes.Add(new PlayableCharacterUpgradeData.PlayerUpgradeDataCollection
					{
						unlock_lvls_ = new[] { 1, 2, 3 },
						upgrade_tree_node_number_ = n,
						stat = Get<SerializableStatAsset>(profile, stats[c][n + 1]),
						dependancy_stat_ = n == 0 ? null : nodes[0].stat,
						upgrade_enum_ = upgrades[c][n],
						description = upgrades[c][n].ToString(),
					});
				}
				trees.Add(Fill(Fill(ScriptableObject.CreateInstance<PlayableCharacterUpgradeData>(), "character_enum_", kPlayableCharacters[c]), "playerUpgrade_list_", nodes));
			}
			trees.Add(Fill(Fill(ScriptableObject.CreateInstance<PlayableCharacterUpgradeData>(), "character_enum_", PlayerCharacterEnum.COUSIN), "playerUpgrade_list_", new List<PlayableCharacterUpgradeData.PlayerUpgradeDataCollection>()));
			Fill(managers.GetComponent<CargoComponent>(), "playable_character_upgrades_", trees);
		}
		#endregion
	}
}
