// The narrative events that add rooms off a Cave level's main path (the refugees' camp raid and the lore room a side room,
// Balagoo a branch of two rooms), with the data their own code reads: their rooms, hung on the halls' side doors, the
// replacements their cutscenes leave (the raided camp, Balagoo's footprints and its nest's egg), as the level editor and
// the prefab files hold them. They are set for the Cave's first level when the start program's --labels names the
// narrative events' label (three spare rooms), so that the Cave's own level (one spare room) stays as it is.
using System.Collections.Generic;
using UnityEngine;
using Valrarel;
using Valrarel.Data;
using Valrarel.Events;
using Valrarel.Handle;
using Valrarel.Pool;
using Valrarel.Tools;
using UnityEngine.UI;
using Priterix.AI.Pathfinding;
using Priterix.Castle;
using Priterix.Inventory;
using Priterix.LevelGeneration;
using Priterix.LevelGeneration.Copenhagen;
using Priterix.Loot;
using Priterix.Objects;
using Priterix.SollaDor;
using Priterix.UI;
using Priterix.Utilities;

namespace Priterix.Boot
{
	public partial class BootScene
	{
		#region Side room events
		// The chance of the camp raid and the lore room: sure in a Cave level labelled for narrative events by --labels,
		// nought in the Cave's own level, whose one spare room the main path's events take.
		private StatNodeReference SideRoomChance()
		{
			return StatNodeReference.CreateConstMode(pLevelLabels.Contains(LevelLabelEnum.NarrativeEvent) ? 1f : 0f);
		}

		// The camp raid's quest room: a Cave chunk with the cutscene's point right of its middle, so that its trigger (left of
		// the point) lies at the room's left side; its replacement is the raided camp, whose husband lies dead, with the two
		// archers' positions left of it; the archers dead, the husband's interactible gives the reward (a health globe).
		private void CampRaidData(Transform parent, RefugeesCampRaidProceduralEvent raid)
		{
			Fill(raid, "active_chance_", SideRoomChance());
			Fill(raid, "quest_room_", SideRoom(parent, "Refugees camp raid quest room", Get<TagPointAsset>(raid, "cutscene_spawning_tag_"), new Vector2(7f, 4f)));
			GameObject prefab = Prefab(parent, "Refugees camp raid replacement");
			prefab.AddComponent<PooledObjectComponent>();
			RefugeesRaidReplacement replacement = FillAssets(prefab.AddComponent<RefugeesRaidReplacement>());
			StateClips(Get<Animator>(replacement, "husband_").gameObject, 1f, "Husband - Dead");
			InGameInteractibleComponent interactible = Get<InGameInteractibleComponent>(replacement, "interactible_component_");
			CircleCollider2D reach = interactible.gameObject.AddComponent<CircleCollider2D>();
			reach.isTrigger = true;
			reach.radius = 1.5f;
			Get<ValrarelEvent>(interactible, "on_interact_").AddTarget(new ValrarelEventTarget(replacement, "OnInteract_EventHandler"));
			RewardGlobe(Get<LootDropperComponent>(replacement, "loot_dropper_"));
			List<Transform> positions = new List<Transform>();
			foreach (Vector2 offset in new[] { new Vector2(-4f, -3f), new Vector2(-8f, -3f) })
			{
				Transform position = new GameObject("Archer position").transform;
				position.SetParent(prefab.transform, false);
				position.localPosition = offset;
				positions.Add(position);
			}
			Fill(replacement, "archer_positions_", positions.ToArray());
			Fill(raid, "replacemet_prefab_", PooledHandle(prefab));
		}

		// Balagoo's branch of two rooms: in the first, its cutscene leaves Balagoo's footprints, a pace apart, from the
		// cutscene's point to the middle of the second room (the nest), fading in twenty seconds, after which the nest's
		// door locks; reaching the nest first, its cutscene leaves Balagoo's egg there, which the player takes with the
		// interaction key.
		private void BalagooData(Transform parent, BalagooProceduralEvent balagoo)
		{
			GameObject prefab = Prefab(parent, "Balagoo footprints");
			prefab.AddComponent<PooledObjectComponent>();
			prefab.AddComponent<Pathfinding.Seeker>();
			BalagooFootprintManager footprints = prefab.AddComponent<BalagooFootprintManager>();
			Fill(Fill(footprints, "time_", 20f), "pace_length_", 2f);
			Fill(Fill(footprints, "pathfinder_", prefab.AddComponent<TankHintedPathfinderAgent>()), "smooth_modifier_", prefab.AddComponent<Pathfinding.SimpleSmoothModifier>());
			GameObject footprint = new GameObject("Footprint");
			footprint.transform.SetParent(prefab.transform, false);
			AnimatorOverrideController clips = new AnimatorOverrideController();
			foreach (string state in new[] { "Balagoo Footprint - Normal", "Balagoo Footprint - Vanishing" })
			{
				clips[state] = EventClip(state, 0.5f);
			}
			footprint.AddComponent<Animator>().runtimeAnimatorController = clips;
			event_states_[clips] = new List<string> { "Balagoo Footprint - Vanishing" };
			GameObject sprite = new GameObject("Sprite");
			sprite.transform.SetParent(footprint.transform, false);
			Fill(footprints, "footprints_", new List<SpriteRenderer> { sprite.AddComponent<SpriteRenderer>() });
			Fill(balagoo, "foot_print_replacement_prefab_", PooledHandle(prefab));
			InventoryItemHandle egg = EventItem(parent, "Balagoo's egg");
			PlacedItem(parent, egg, "Balagoo's egg");
			Fill(Fill(balagoo, "egg_inventory_item_", egg), "nest_replacemet_prefab_", egg);
		}

		// The lore room's chunk holds a prefab loader that puts the lore object in its middle when the level starts. The
		// object's distributor makes its one interactible the lorable one, which shows the lore popup with one of the
		// cargo's lore texts when a player at it presses the interaction key.
		private void LoreRoomData(Transform parent, LoreRoomProceduralEvent lore)
		{
			GameObject prefab = Prefab(parent, "Lore object");
			PooledObjectComponent pooled = prefab.AddComponent<PooledObjectComponent>();
			prefab.AddComponent<SpriteRenderer>();
			LoreFictionLoreDistributor distributor = prefab.AddComponent<LoreFictionLoreDistributor>();
			Get<ValrarelEvent>(pooled, "on_acquired_").AddTarget(new ValrarelEventTarget(distributor, "OnAquire_EventHandler"));
			LoreFictionInteractableComponent lorable = prefab.AddComponent<LoreFictionInteractableComponent>();
			Get<ValrarelEvent>(pooled, "on_releasing_").AddTarget(new ValrarelEventTarget(lorable, "OnRelease"));
			GameObject interactible_object = new GameObject("Interactible");
			interactible_object.transform.SetParent(prefab.transform, false);
			CircleCollider2D reach = interactible_object.AddComponent<CircleCollider2D>();
			reach.isTrigger = true;
			reach.radius = 1.5f;
			InGameInteractibleComponent interactible = interactible_object.AddComponent<InGameInteractibleComponent>();
			Get<ValrarelEvent>(interactible, "on_interact_").AddTarget(new ValrarelEventTarget(lorable, "OnInteract"));
			Fill(lorable, "interactible_", interactible);
			Fill(distributor, "interactables_", new[] { lorable });

			RoomStructureGenerator room = Get<RoomGeneratorAsset>(lore, "lore_tile_container_generator_asset_").GetNormalPrefab().GetComponent<RoomStructureGenerator>();
			GameObject loader = new GameObject("Lore object");
			loader.transform.SetParent(Get<List<ChapterChunks>>(room, "supporting_chunks_")[0].pChunks[0].GetPrefab().transform);
			loader.transform.localPosition = Architect.LocationToPosition(4, 4);
			PrefabLoaderComponent lore_loader = Fill(loader.AddComponent<PrefabLoaderComponent>(), "initialize_mode_", ActivationModeEnum.AtStart);
			Fill(Fill(lore_loader, "prefabs_handle_", new List<IdentifiableAsset> { PooledHandle(prefab) }), "load_points_", new List<Transform>());
		}

		// The boot scene's lore popup, shown while the game manager is in its lore state: its canvas, header, page text and
		// page arrows; and the cargo's lore texts, two pages each (placeholders: the game's words aren't in the repository).
		private void BuildLoreFictionPopup(Transform parent)
		{
			GameObject popup = new GameObject("Lore fiction popup", typeof(Canvas));
			popup.transform.SetParent(parent);
			popup.GetComponent<Canvas>().enabled = false;
			LoreFictionPopUp component = popup.AddComponent<LoreFictionPopUp>();
			FillAssets(Fill(component, "ui_elelmnt_", popup.AddComponent<UIElement>()));
			List<LoreFictionAsset> texts = new List<LoreFictionAsset>();
			for (int i = 1; i <= 2; ++i)
			{
				LoreFictionAsset text = ScriptableObject.CreateInstance<LoreFictionAsset>();
				text.header = "(Lore " + i + ": placeholder)";
				text.text = "(Lore " + i + ", first page: placeholder)$(Lore " + i + ", second page: placeholder)";
				texts.Add(text);
			}
			Fill(parent.GetComponent<CargoComponent>(), "lore_fiction_assets_", texts.ToArray());
		}

		// A room that an event adds, laid out of a Cave chunk with a layout point of the event's tag at the given location.
		private RoomGeneratorAsset SideRoom(Transform parent, string name, TagPointAsset tag, Vector2 location)
		{
			Chunk chunk = CaveChunk(parent, name);
			EventPoint(chunk, name + " point", location, tag);
			return CaveRoom(parent, name, CaveChunkAsset(chunk));
		}
		#endregion
	}
}
