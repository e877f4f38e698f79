// The in-run procedural events that the game's first scene holds dormant beside the main story, each with the data its
// own code reads (activation's chapter, level labels, chances, the rooms it adds to a level, its sequences and
// replacements); built in code the way the engine's loader builds their prefabs from the prefab files. The rooms the
// events add are blank rooms, laid out of a Cave chunk of their own by the level's procedural generation.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Valrarel;
using Valrarel.Animation;
using Valrarel.Data;
using Valrarel.Events;
using Valrarel.Handle;
using Valrarel.Pool;
using Valrarel.Spawn;
using Priterix.Home;
using Priterix.InRunMinorEvents;
using Priterix.Inventory;
using Priterix.LevelGeneration;
using Priterix.LevelGeneration.Copenhagen;
using Priterix.LevelGeneration.Exploration;
using Priterix.Loot;
using Priterix.Morta;
using Priterix.Narrative;
using Priterix.SollaDor;
using Priterix.Sollador;
using Priterix.Utilities;
using Plugins.Physics;
using CinemaDirector;
using Priterix.ThirdParties.CinemaDirector;

namespace Priterix.Boot
{
	public partial class BootScene
	{
		// The unchaining slaves' handle keeps its identity from one start to the next, so that its save record finds it.
		public const string kUnchainingSlavesGUID = "unchaining-slaves";
		public const string kHomeEventGUID = "home-procedural-narrative";
		// The home event's one sequence: its save record, made when the event has played it, keeps it from playing again.
		public const string kHomeEventSequenceGUID = "home-event-visitor";
		// The tag of the item rooms' item points (the cargo's), where the events put the items they ask for.
		private TagPointAsset item_room_tag_;

		#region Procedural events
		// The dormant events' handles of SollaDor's collection: the main story's with the story, and the in-run events'.
		public ProceduralEventHandleAsset[] DormantEvents(Transform managers)
		{
			List<ProceduralEventHandleAsset> events = new List<ProceduralEventHandleAsset>();
			if (with_story_)
			{
				events.Add(MainStory(managers));
			}
			events.Add(UnchainingSlaves(managers));
			events.Add(PetFinding(managers));
			events.Add(CartDefense(managers));
			events.Add(KidEscort(managers));
			events.Add(CampRaid(managers));
			events.Add(Balagoo(managers));
			events.Add(MysticBook(managers));
			events.Add(LoreRoom(managers));
			events.Add(ItemPlacer(managers));
			events.Add(GamblerEvent(managers));
			events.Add(ShrineEvent(managers));
			events.Add(WaveBasedChallenge(managers));
			events.Add(EventHandle(Event<HitStreakChallengeProceduralEventComponent>(managers, "Hit streak challenge").gameObject, "Hit streak challenge"));
			events.Add(EventHandle(Event<HitAvoidingChallengeProceduralEventComponent>(managers, "Hit avoiding challenge").gameObject, "Hit avoiding challenge"));
			events.Add(MiniBossChallenge(managers));
			events.Add(HomeEvent(managers));
			events.Add(Puzzle<LadyAndTigerProceduralEvent>(managers, "Lady and tiger", "lady_and_tiger_prefabe_handle_", PuzzlePrefab<LadyAndTiger>(managers, "Lady and tiger")));
			events.Add(Puzzle<SequencePuzzleProceduralEvent>(managers, "Sequence puzzle", "sequence_puzzle_prefabe_handle_", PuzzlePrefab<SequencePuzzle>(managers, "Sequence puzzle")));
			return events.ToArray();
		}

		// The cargo's in-game cutscene loader, which the events' level cutscenes place at their room's cutscene tag: it
		// waits for the player to come within its trigger, then plays the event's sequences.
		public PrefabHandle InGameCutsceneLoaderPrefab(Transform parent)
		{
			GameObject prefab = Prefab(parent, "In-game cutscene loader");
			prefab.AddComponent<PooledObjectComponent>();
			CircleCollider2D trigger = prefab.AddComponent<CircleCollider2D>();
			trigger.isTrigger = true;
			InGameCutsceneLoaderComponent loader = Fill(Fill(prefab.AddComponent<InGameCutsceneLoaderComponent>(), "initialize_mode_", ActivationModeEnum.Manual), "collider_", trigger);
			Get<ValrarelEvent>(prefab.AddComponent<TriggerComponent>(), "on_enter_").AddTarget(new ValrarelEventTarget(loader, "PlayerEnteredTrigger_EventHandler"));
			return PooledHandle(prefab);
		}

		// What the Cave's level holds for the events' in-level cutscenes: the players' entities, which play the cutscenes
		// while the players are hidden, and the exploration pass, which reveals the cutscene's room and tells of the
		// rooms' discovery.
		private void CaveCutscenes(GameObject level, Transform parent)
		{
			PlayerEntities(level);
			GameObject exploration = new GameObject("Exploration pass");
			exploration.transform.SetParent(level.transform);
			Fill(exploration.AddComponent<ExplorationMatrixPassDataLoader>(), "player_discovery_radius_", StatNodeReference.CreateConstMode(6f));
			Fill(parent.gameObject.AddComponent<ExplorationMatrixPassStaticDataContainer>(), "discovery_update_delay_", 0.2f);
		}

		// The players' entities in a level, which its cutscenes play while the players are hidden.
		private static void PlayerEntities(GameObject level)
		{
			GameObject entities = new GameObject("Entities");
			entities.transform.SetParent(level.transform);
			entities.AddComponent<EntityContainerComponent>();
			foreach (EntityEnum entity in new[] { EntityEnum.Father, EntityEnum.Son01, EntityEnum.Son02, EntityEnum.Daughter01, EntityEnum.Daughter02, EntityEnum.Cousin })
			{
				GameObject entity_object = new GameObject(entity + " entity");
				entity_object.transform.SetParent(entities.transform);
				Fill(entity_object.AddComponent<EntityComponent>(), "entity_enum_", entity);
			}
		}

		// An in-level cutscene's sequence that waits for the players: its conditional loop plays until they have walked
		// to its start positions, a tile left and right of its middle.
		private SequenceAsset PlayerWaitSequence(string name)
		{
			SequenceAsset asset = BlankSequence(name + " player wait");
			GameObject prefab = asset.GetPrefab();
			prefab.GetComponent<Cutscene>().Duration = 2f;
			Fill(prefab.AddComponent<CinemaDirectorPlayerWaitComponent>(), "start_positions_", SequencePositions(prefab.transform, "Start"));
			PlayerWaitTrack(prefab);
			return asset;
		}

		// A sequence's track that waits for the players: its conditional loop plays until they are at its start positions.
		private static void PlayerWaitTrack(GameObject prefab)
		{
			GameObject group = new GameObject("Players");
			group.transform.SetParent(prefab.transform);
			group.AddComponent<ActorTrackGroup>().Actor = prefab.transform;
			GameObject track = new GameObject("Wait");
			track.transform.SetParent(group.transform);
			track.AddComponent<ActorItemTrack>();
			GameObject loop = new GameObject("Conditional loop");
			loop.transform.SetParent(track.transform);
			loop.AddComponent<ConditionalLoopCinemaActorAction>().Duration = 1f;
		}

		// An in-level cutscene's main sequence (blank): it gives the players back at its finish positions.
		private SequenceAsset InLevelSequence(string name)
		{
			SequenceAsset asset = BlankSequence(name);
			InGameCutsceneDataComponent data = asset.GetPrefab().AddComponent<InGameCutsceneDataComponent>();
			Fill(Fill(data, "start_positions_", SequencePositions(data.transform, "Start")), "finish_positions_", SequencePositions(data.transform, "Finish"));
			return asset;
		}

		// A sequence's positions for up to four players, in a row across its middle.
		private static Transform[] SequencePositions(Transform sequence, string name)
		{
			Transform[] positions = new Transform[4];
			for (int i = 0; i < positions.Length; ++i)
			{
				positions[i] = new GameObject(name + " " + i).transform;
				positions[i].SetParent(sequence, false);
				positions[i].localPosition = new Vector2(i % 2 == 0 ? -1f - i : 1f + i, 0f);
			}
			return positions;
		}
		#endregion

		#region Prefabs
		// The unchaining slaves' prefab: the procedural event that runs the UnchainingSlavesHFSM. It wakes when a Cave
		// level labelled for narrative events, with a spare room, is made, one at a time and only while its save record
		// doesn't exist; its cutscene's room goes in that level, where its replacement (the chained slaves, a ghost and
		// two spear soldiers) waits; the slaves freed, the event is done. The level's unloading before that fails it.
		public ProceduralEventHandleAsset UnchainingSlaves(Transform parent)
		{
			GameObject prefab = Prefab(parent, "Unchaining slaves");
			UnchainingSlavesHFSM hfsm = Fill(Fill(prefab.AddComponent<UnchainingSlavesHFSM>(), "initialize_mode_", ActivationModeEnum.Manual), "Cutscene_verbose_", true);
			Fill(hfsm, "Cutscene_required_level_labels_", new List<LevelLabelEnum> { LevelLabelEnum.NarrativeEvent });
			Fill(hfsm, "Cutscene_supported_chapters_", new List<MortaPlacesEnum> { MortaPlacesEnum.Cave });
			Fill(hfsm, "Cutscene_cutscene_room_placement_", new RoomPlacementOptionParameters(-1, new RangeValue(0.4f, 0.6f), false));
			Fill(hfsm, "Cutscene_replacement_prefab_", Replacement<UnchainingSlavesReplacement>(parent, "Unchaining slaves replacement", "slaves_", "Slaves-Unchain", "Animation_SlavesUnchained", "spear_positions_"));
			Fill(Fill(hfsm, "Cutscene_sequence_", InLevelSequence("Unchaining slaves")), "Cutscene_player_wait_sequence_", PlayerWaitSequence("Unchaining slaves"));
			TagPointAsset cutscene_tag = ScriptableObject.CreateInstance<TagPointAsset>();
			Fill(hfsm, "Cutscene_cutscene_spawning_tag_", cutscene_tag);
			Fill(hfsm, "Cutscene_in_level_cutscene_room_", CaveEventRoom(parent, "Unchaining slaves", cutscene_tag));
			UnchainingSlavesData data = Fill(prefab.AddComponent<UnchainingSlavesData>(), "cutscene_state_id_", 20);
			Fill(Fill(data, "ghost_", ChargerPrefab(parent)), "spear_soldier_", SpearSoldierPrefab(parent));
			Get<ValrarelEvent>(hfsm, "Cutscene_on_cutscene_finished_").AddTarget(EventTarget(data, "CloseDoors", typeof(InGameCutsceneLoaderComponent)));
			HFSMProceduralEvent slaves = HFSMEventOf(prefab, hfsm, data, "Unchaining slaves", "Initialize");
			ActivationCondition condition = Get<ActivationCondition>(slaves, "activation_condition_");
			Fill(Fill(condition, "check_data_not_exists_", true), "check_level_not_busy_", true);
			return EventHandle(prefab, kUnchainingSlavesGUID);
		}

		// The refugees' cart defense: its cutscene's replacement (the refugees, their cart and lama) waits in its room with
		// the goblins that attack it, a champion masher and two archers; the goblins dead, the old man's interactible
		// stands him up, and his standing gives the reward (a health globe, the gift and experience) and ends the quest.
		private ProceduralEventHandleAsset CartDefense(Transform parent)
		{
			ProceduralEventHandleAsset handle = HFSMEvent<RefugeesCartDefenseHFSM, RefugeesCartDefenseData>(parent, "Refugees cart defense", "Initialize", "Cutscene_on_cutscene_finished_", "CloseDoors", "cutscene_state_id_", 20);
			GameObject prefab = handle.GetPrefab();
			PrefabHandle replacement = Replacement<RefugeesDefenseReplacement>(parent, "Refugees cart defense replacement", "old_man_animator_", "Old Man - Stand Up", "OldManStand", "archer_positions_");
			Fill(Fill(prefab.GetComponent<RefugeesCartDefenseHFSM>(), "verbose_", true), "cutscene_replacement_prefab_", replacement);
			RewardGlobe(Get<LootDropperComponent>(replacement.GetPrefab().GetComponent<RefugeesDefenseReplacement>(), "loot_dropper_"));
			RefugeesCartDefenseData data = prefab.GetComponent<RefugeesCartDefenseData>();
			Fill(Fill(data, "masher_goblin_", Championable(MasherGoblinPrefab(parent), parent)), "archer_goblin_", ArcherGoblinPrefab(parent));
			// The gift lies where the old man stood up, for the player to take.
			InventoryItemHandle gift = EventItem(parent, "Refugees' gift");
			PlacedItem(parent, gift, "Refugees' gift");
			Fill(data, "gift_item_", gift);
			return handle;
		}

		// The kid escort (AmirKabirHFSM): after its level cutscene, the kid's escort in a later Cave level, a branch of two
		// rooms: in the first the kid (the ostollab cutscene's replacement) waits for the player (E) and walks into the
		// second to his three targets, each of which brings a wave of a charger once he is there; the last wave dead, the
		// victory cutscene plays where the kid stood. Then the broken cart is put in a later level, and Amir comes to the
		// home's door at night.
		private ProceduralEventHandleAsset KidEscort(Transform parent)
		{
			ProceduralEventHandleAsset handle = HFSMEvent<AmirKabirHFSM, Assets.SollaDor.AmirKabirData>(parent, "Kid escort", "Initilize", "Miniboss_on_cutscene_finished_", "MiniBossFight", "miniboss_cutscene_state_id_", 23);
			AmirKabirHFSM hfsm = Fill(handle.GetPrefab().GetComponent<AmirKabirHFSM>(), "verbose_", true);
			Fill(hfsm, "Ostollab_is_Broken_ostollab_replacement_", KidPrefab(parent));
			PrefabHandle charger = ChargerPrefab(parent);
			for (int target = 1; target <= 3; ++target)
			{
				TagPointAsset tag = ScriptableObject.CreateInstance<TagPointAsset>();
				tag.name = "Kid escort target " + target;
				Fill(hfsm, "Ostollab_is_Broken_escortee_target_" + target + "_spawn_tag_", tag);
				Fill(hfsm, "Ostollab_is_Broken_target_" + target + "_position_", KidTarget(parent, "Kid escort target " + target));
				WavesDataAsset waves = WavesDataAsset.CreateData(new List<WaveData> { new WaveData(1f, new List<SpawnBatchData> { new SpawnBatchData(charger, 1, 1, 1) }) });
				Fill(hfsm, "Ostollab_is_Broken_" + new[] { "first", "second", "third" }[target - 1] + "_target_waves_data_", waves);
			}
			Fill(hfsm, "Ostollab_is_Broken_escort_room_enemy_patterns_", new Priterix.LevelGeneration.Smith.EnemySpawnPattern[0]);
			Fill(hfsm, "Ostollab_is_Broken_finish_cutscene_loader_", InGameCutsceneLoaderPrefab(parent));
			TagPointAsset cart = ScriptableObject.CreateInstance<TagPointAsset>();
			cart.name = "Broken cart";
			Fill(Fill(hfsm, "Broken_Cart_in_Level_object_spawning_tag_", cart), "Amir_at_the_Door_play_time_", DayPassSequenceStateEnum.DayToNight);
			return handle;
		}

		// The kid's rooms in the Cave's level: the cutscene's room with the cargo's cutscene point in its middle (the kid
		// waits there), the escort's room with his three targets' points, and the broken cart's point in the start room.
		private void KidEscortLevel(Transform parent, Chunk start)
		{
			AmirKabirHFSM hfsm = parent.GetComponentInChildren<AmirKabirHFSM>(true);
			EventRoomChunk(parent, Get<RoomGeneratorAsset>(hfsm, "Ostollab_is_Broken_cutscene_room_"), parent.GetComponent<Castle.CargoComponent>().pCutsceneSpawningTag);
			Chunk escort = EventRoomChunk(parent, Get<RoomGeneratorAsset>(hfsm, "Ostollab_is_Broken_escort_room_"), Get<TagPointAsset>(hfsm, "Ostollab_is_Broken_escortee_target_1_spawn_tag_"));
			EventPoint(escort, "Kid escort target 2 point", new Vector2(2f, 6f), Get<TagPointAsset>(hfsm, "Ostollab_is_Broken_escortee_target_2_spawn_tag_"));
			EventPoint(escort, "Kid escort target 3 point", new Vector2(6f, 6f), Get<TagPointAsset>(hfsm, "Ostollab_is_Broken_escortee_target_3_spawn_tag_"));
			EventPoint(start, "Broken cart point", new Vector2(6f, 4f), Get<TagPointAsset>(hfsm, "Broken_Cart_in_Level_object_spawning_tag_"));
		}

		// The kid (Amir): an escortee of 30 health on the others' hitable layer, with his stand, move and die clips, who
		// walks straight at a target he sees past the high obstacles (or by the Tank's paths) and starts his escort when
		// the player interacts with him (E).
		private PrefabHandle KidPrefab(Transform parent)
		{
			GameObject root = Prefab(parent, "Amir");
			root.layer = LayerMask.NameToLayer("OtherHitable");
			root.AddComponent<PooledObjectComponent>();
			root.AddComponent<Rigidbody2D>();
			root.AddComponent<CircleCollider2D>().radius = 0.5f;
			StateClips(root, 0.5f, "Stand", "Move", "Die");
			Priterix.Stat.StatComponent stats = root.AddComponent<Priterix.Stat.StatComponent>();
			foreach (Priterix.Stat.StatEnum stat in new[] { Priterix.Stat.StatEnum.HealthMaximum, Priterix.Stat.StatEnum.HealthRegeneration })
			{
				stats.AddStat(stat, new StatComponentEntry(StatNodeReference.CreateConstMode(stat == Priterix.Stat.StatEnum.HealthMaximum ? 30f : 0f)));
			}
			root.AddComponent<HealthComponent>();
			MovementComponent movement = root.AddComponent<MovementComponent>();
			FaceDirectionComponent face = Fill(root.AddComponent<FaceDirectionComponent>(), "body_", root.transform);
			Priterix.Effect.EffectReceiver receiver = Receiver(root, Clock(root.GetComponent<Animator>(), TimeType.Enemy));
			root.AddComponent<Pathfinding.Seeker>();
			Priterix.AI.Pathfinding.TankPathfinderWrapper pathfinder = Fill(root.AddComponent<Priterix.AI.Pathfinding.TankPathfinderWrapper>(), "pathfinder_", root.AddComponent<Priterix.AI.Pathfinding.TankPathfinderAgent>());
			GameObject interactible_object = new GameObject("Interactible");
			interactible_object.layer = root.layer;
			interactible_object.transform.SetParent(root.transform, false);
			interactible_object.AddComponent<CircleCollider2D>().isTrigger = true;
			interactible_object.GetComponent<CircleCollider2D>().radius = 1.5f;
			InGameInteractibleComponent interactible = interactible_object.AddComponent<InGameInteractibleComponent>();
			Priterix.AI.EscorteeComponent kid = root.AddComponent<Priterix.AI.EscorteeComponent>();
			Get<ValrarelEvent>(interactible, "on_interact_").AddTarget(new ValrarelEventTarget(kid, "StartEscort"));
			Fill(Fill(Fill(kid, "hit_transform_", root.transform), "movement_component_", movement), "face_component_", face);
			Fill(Fill(Fill(kid, "reach_distance_", 1f), "move_speed_", 3f), "can_see_target_layer_mask", (LayerMask)(1 << LayerMask.NameToLayer("Default") | 1 << LayerMask.NameToLayer("ObstacleHigh")));
			Fill(Fill(Fill(kid, "effect_receiver_", receiver), "stat_component_", stats), "interactible_", interactible);
			Fill(Fill(kid, "pathfinder_", pathfinder), "smooth_modifier_", root.AddComponent<Pathfinding.SimpleSmoothModifier>());
			Fill(kid, "material_setter_", Fill(root.AddComponent<MaterialPropertyBlockSetterComponent>(), "renderers_", new List<SpriteRenderer> { root.AddComponent<SpriteRenderer>() }));
			return PooledHandle(root);
		}

		// A target of the kid's escort: the point he walks to (seen through its starter's collider), whose wave manager
		// spawns its waves' chargers two units above it once he is there.
		private PrefabHandle KidTarget(Transform parent, string name)
		{
			GameObject prefab = Prefab(parent, name);
			prefab.AddComponent<PooledObjectComponent>();
			prefab.AddComponent<CircleCollider2D>().isTrigger = true;
			prefab.AddComponent<EscortTestStarter>();
			Valrarel.Spawn.PooledObjectSpawnerComponent spawner = prefab.AddComponent<Valrarel.Spawn.PooledObjectSpawnerComponent>();
			spawner.enabled = false;
			Transform point = new GameObject("Spawn point").transform;
			point.SetParent(prefab.transform, false);
			point.localPosition = new Vector2(0f, 2f);
			Valrarel.Spawn.SpawnpointsManagerComponent spawn_points = Fill(prefab.AddComponent<Valrarel.Spawn.SpawnpointsManagerComponent>(), "m_spawnpoints", new[] { point });
			Fill(Fill(Fill(spawner, "spawn_check_delay_", 0.5f), "spawn_point_manager_", spawn_points), "spawned_objects_parent_transform_", prefab.transform);
			Fill(prefab.AddComponent<WaveBasedSpawnManagerComponent>(), "spawner_components_", new List<Valrarel.Spawn.PooledObjectSpawnerComponent> { spawner });
			return PooledHandle(prefab);
		}

		// Pet finding: its cutscene's replacement (the wolf cub's place, where the dark claws that hold the cub and the
		// waves that come for it fight the players); the waves over, the room's doors open and the saving cutscene's
		// loader takes the replacement's place, whose end saves the cub and takes the event on to its home cutscene.
		private ProceduralEventHandleAsset PetFinding(Transform parent)
		{
			ProceduralEventHandleAsset handle = HFSMEvent<PetFindingHFSM, PetFindingData>(parent, "Pet finding", "Initilize", "Finding_cub_in_level_on_cutscene_finished_", "CloseDoors", "finding_pet_cutscene_state_id_", 4, "last_medicine_state_id_", 20);
			GameObject prefab = handle.GetPrefab();
			Fill(Fill(prefab.GetComponent<PetFindingHFSM>(), "verbose_", true), "find_cub_replacement_prefab_", PetFindingReplacement(parent));
			// Its done state leaves its save record, which keeps it from waking again.
			Fill(Get<ActivationCondition>(prefab.GetComponent<HFSMProceduralEvent>(), "activation_condition_"), "check_data_not_exists_", true);
			PetFindingData data = prefab.GetComponent<PetFindingData>();
			PrefabHandle charger = ChargerPrefab(parent);
			PrefabHandle dark_claw = DarkClawPrefab(parent);
			// The saving cutscene's loader comes where the players fight: its trigger takes them in at once.
			PrefabHandle saving_loader = InGameCutsceneLoaderPrefab(parent);
			Fill(saving_loader.GetPrefab().GetComponent<TriggerComponent>(), "call_on_enter_in_enabling_", true);
			Fill(Fill(data, "dark_claw_", dark_claw), "saving_cutscene_loader_", saving_loader);
			// Its quests' items at home (the cub's medicine plants, its last one, the wood for its nest), each lying in a room
			// of its own, at the room's item point, in the next level.
			PetFindingHFSM hfsm = prefab.GetComponent<PetFindingHFSM>();
			item_room_tag_ = ScriptableObject.CreateInstance<TagPointAsset>();
			string[] quests = { "find_medicine_", "find_last_medicine_", "find_wood_" };
			string[] names = { "Medical plant", "Last medical plant", "Wood and nails" };
			// The narration line each plant's finding plays (the wood has none).
			string[] narrations = { FMODEvents.Story.Procedural_Events.Pet_Finding.Narrations.Pet_Finding_Generice_Mushroom,
				FMODEvents.Story.Procedural_Events.Pet_Finding.Narrations.Pet_Finding_Spordic_Fungus, null };
			for (int i = 0; i < quests.Length; ++i)
			{
				string quest = quests[i];
				string name = names[i];
				InventoryItemHandle item = EventItem(parent, name);
				PlacedItem(parent, item, name);
				Fill(Fill(hfsm, quest + "inventory_items_", new[] { item }), quest + "items_found_narration_", new[] { new Valrarel.FMOD.FMODEvent() { pPath = narrations[i] } });
				Fill(hfsm, quest + "optional_item_tile_container_", CaveEventRoom(parent, name, item_room_tag_));
			}
			Fill(hfsm, "find_medicine_item_room_placement_range_", new RangeValue(0.4f, 0.6f));
			Fill(Fill(hfsm, "find_medicine_item_target_level_range_", new RangeValue(1f, 1f)), "find_last_medicine_item_target_level_range_", new RangeValue(1f, 1f));
			// The last plant's room holds the miniboss's cutscene loader in its middle: the miniboss (a charger) comes after
			// its intro, to the Cave's boss music, and guards the plant until it dies.
			RoomGeneratorAsset last_room = Get<RoomGeneratorAsset>(hfsm, "find_last_medicine_optional_item_tile_container_");
			GameObject guard = new GameObject("Miniboss cutscene loader");
			guard.transform.SetParent(last_room.GetPrefab().GetComponent<RoomStructureGenerator>().pTileContainerPrefabHandleAsset.GetPrefab().transform, false);
			guard.transform.localPosition = Architect.LocationToPosition(4, 4);
			CircleCollider2D guard_trigger = guard.AddComponent<CircleCollider2D>();
			guard_trigger.isTrigger = true;
			InGameCutsceneLoaderComponent miniboss_loader = Fill(Fill(Fill(guard.AddComponent<InGameCutsceneLoaderComponent>(), "initialize_mode_", ActivationModeEnum.Manual), "collider_", guard_trigger), "release_on_unload_", false);
			Get<ValrarelEvent>(guard.AddComponent<TriggerComponent>(), "on_enter_").AddTarget(new ValrarelEventTarget(miniboss_loader, "PlayerEnteredTrigger_EventHandler"));
			Fill(Fill(data, "miniboss_", charger), "miniboss_fight_music_", new Valrarel.FMOD.FMODEvent() { pPath = FMODEvents.Musics.Cave.Cave_Boss_Music });
			// The players wait for the saving a tile below where the first cutscene gave them back.
			foreach (Transform start in Get<SequenceAsset>(data, "in_game_save_player_wait_sequence_").GetPrefab().GetComponent<CinemaDirectorPlayerWaitComponent>().pStartPositions)
			{
				start.localPosition += new Vector3(0f, -2f);
			}
			Fill(data, "waves_data_", WavesDataAsset.CreateData(new List<WaveData> { new WaveData(1f, new List<SpawnBatchData> { new SpawnBatchData(dark_claw, 2, 2, 2) }) }));
			return handle;
		}

		// The pet finding's replacement: its enemy spawner lies on a child (the waves' end takes the replacement away),
		// with the dark claws' two points right of the cub's place and its waves' two spawn points above them; each
		// spawned enemy comes in through the spawning effect.
		private PrefabHandle PetFindingReplacement(Transform parent)
		{
			GameObject prefab = Prefab(parent, "Pet finding replacement");
			prefab.AddComponent<PooledObjectComponent>();
			GameObject enemies = new GameObject("Enemies");
			enemies.transform.SetParent(prefab.transform, false);
			PetFindingEnemySpawner spawner = enemies.AddComponent<PetFindingEnemySpawner>();
			List<Transform> claws = new List<Transform>();
			List<Transform> points = new List<Transform>();
			foreach (Vector2 offset in new[] { new Vector2(4f, -3f), new Vector2(8f, -3f) })
			{
				Transform claw = new GameObject("Dark claw position").transform;
				claw.SetParent(enemies.transform, false);
				claw.localPosition = offset;
				claws.Add(claw);
				Transform point = new GameObject("Spawn point").transform;
				point.SetParent(enemies.transform, false);
				point.localPosition = offset + new Vector2(0f, 4f);
				points.Add(point);
			}
			SpawnpointsManagerComponent spawn_points = Fill(Fill(enemies.AddComponent<SpawnpointsManagerComponent>(), "m_spawnpoints", points.ToArray()), "m_inOrder", true);
			PooledObjectSpawnerComponent batch = enemies.AddComponent<PooledObjectSpawnerComponent>();
			Fill(Fill(Fill(batch, "spawn_check_delay_", 0.5f), "spawn_point_manager_", spawn_points), "spawned_objects_parent_transform_", enemies.transform);
			Get<ValrarelEvent>(batch, "on_spawn_").AddTarget(new ValrarelEventTarget(spawner, "OnSpawn_EventHandler"));
			WaveBasedSpawnManagerComponent waves = Fill(enemies.AddComponent<WaveBasedSpawnManagerComponent>(), "spawner_components_", new List<PooledObjectSpawnerComponent> { batch });
			Get<ValrarelEvent>(waves, "on_waves_finished_").AddTarget(new ValrarelEventTarget(spawner, "OnWavesFinished_EventHandler"));
			Fill(Fill(spawner, "wave_manager_", waves), "dark_claw_positions_", claws.ToArray());
			Fill(spawner, "spawning_effect_", EnemySpawnEffect(parent));
			return PooledHandle(prefab);
		}

		// A spawning effect (the spawner's, and the cargo's that the puzzles' ambushes take): its clip lets the spawned enemy
		// in halfway and gives the effect back to the pool at its end.
		private PrefabHandle EnemySpawnEffect(Transform parent)
		{
			GameObject effect = Prefab(parent, "Spawning effect");
			effect.AddComponent<PooledObjectComponent>();
			AnimatorOverrideController clips = new AnimatorOverrideController();
			clips["Spawning"] = EventClip("Spawning", 1f, "Spawn", "AnimationEnd");
			Animator animator = effect.AddComponent<Animator>();
			animator.runtimeAnimatorController = clips;
			Fill(Fill(effect.AddComponent<SpawnEffectComponent>(), "animator_", animator), "show_state_name_", "Spawning");
			return PooledHandle(effect);
		}

		// An event's replacement in its room: the people it saves, whose interactible (once the fight's enemies under
		// the two fighters' points, right of it, and its own enemy's point are dead) plays their animator's clip, whose
		// end (through the animation's event) tells the replacement to give its reward and end the quest.
		private PrefabHandle Replacement<T>(Transform parent, string name, string animator_field, string clip_name, string clip_end, string positions_field) where T : MonoBehaviour
		{
			GameObject prefab = Prefab(parent, name);
			prefab.AddComponent<PooledObjectComponent>();
			T replacement = FillAssets(prefab.AddComponent<T>());
			Animator animator = Get<Animator>(replacement, animator_field);
			AnimationClip clip = new AnimationClip() { name = clip_name };
			clip.SetCurve("", typeof(Transform), "localScale.x", AnimationCurve.Linear(0f, 1f, 1f, 1f));
			clip.AddEvent(new AnimationEvent() { time = 1f, functionName = "InvokeEvent", intParameter = 0 });
			AnimatorOverrideController clips = new AnimatorOverrideController();
			clips[clip_name] = clip;
			animator.runtimeAnimatorController = clips;
			event_states_[clips] = new List<string> { clip_name };
			ValrarelEvent end = new ValrarelEvent();
			end.AddTarget(new ValrarelEventTarget(replacement, clip_end));
			Fill(animator.gameObject.AddComponent<AnimationEventToValrarelEventComponent>(), "events_", new List<ValrarelEvent> { end });
			InGameInteractibleComponent interactible = Get<InGameInteractibleComponent>(replacement, "interactible_component_");
			CircleCollider2D reach = interactible.gameObject.AddComponent<CircleCollider2D>();
			reach.isTrigger = true;
			reach.radius = 1.5f;
			Get<ValrarelEvent>(interactible, "on_interact_").AddTarget(new ValrarelEventTarget(replacement, "OnInteract_EventHandler"));
			List<Transform> positions = new List<Transform>();
			foreach (Vector2 offset in new[] { new Vector2(4f, -3f), new Vector2(8f, -3f) })
			{
				Transform position = new GameObject("Fighter position").transform;
				position.SetParent(prefab.transform, false);
				position.localPosition = offset;
				positions.Add(position);
			}
			Fill(replacement, positions_field, positions.ToArray());
			return PooledHandle(prefab);
		}

		// An event run by its HFSM with its data (the HFSM's supporter): the HFSM's rooms and other assets are blank ones,
		// the levels it puts things in are the Cave's narrative levels. It wakes when a Cave level labelled for narrative
		// events, with a spare room, is made and no other of its kind runs.
		// The data knows the HFSM's states it hooks to by their ids, and takes the end of the event's level cutscene.
		private ProceduralEventHandleAsset HFSMEvent<THFSM, TData>(Transform parent, string name, string initialize, string cutscene_finished, string cutscene_finished_target, params object[] state_ids)
			where THFSM : ZenraRen.HFSMComponent where TData : MonoBehaviour
		{
			GameObject prefab = Prefab(parent, name);
			THFSM hfsm = Fill(prefab.AddComponent<THFSM>(), "initialize_mode_", ActivationModeEnum.Manual);
			// Its states' rooms go on the main path of the Cave's narrative levels.
			foreach (FieldInfo field in typeof(THFSM).GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
			{
				if (field.FieldType == typeof(RoomPlacementOptionParameters))
				{
					field.SetValue(hfsm, new RoomPlacementOptionParameters(-1, new RangeValue(0.4f, 0.6f), false));
				}
				else if (field.FieldType == typeof(List<LevelLabelEnum>))
				{
					field.SetValue(hfsm, new List<LevelLabelEnum> { LevelLabelEnum.NarrativeEvent });
				}
				else if (field.FieldType == typeof(List<MortaPlacesEnum>))
				{
					field.SetValue(hfsm, new List<MortaPlacesEnum> { MortaPlacesEnum.Cave });
				}
			}
			EventData(hfsm, parent, name);
			TData data = EventData(prefab.AddComponent<TData>(), parent, name);
			for (int i = 0; i < state_ids.Length; i += 2)
			{
				Fill(data, (string)state_ids[i], state_ids[i + 1]);
			}
			Get<ValrarelEvent>(hfsm, cutscene_finished).AddTarget(EventTarget(data, cutscene_finished_target, typeof(InGameCutsceneLoaderComponent)));
			HFSMEventOf(prefab, hfsm, data, name, initialize);
			return EventHandle(prefab, name);
		}

		// The procedural event that runs an HFSM, told by SollaDor and telling its data in turn, and whose creation and
		// loading initialize its data. Its activation condition is that of the Cave's narrative events.
		private HFSMProceduralEvent HFSMEventOf(GameObject prefab, ZenraRen.HFSMComponent hfsm, MonoBehaviour data, string name, string initialize)
		{
			HFSMProceduralEvent procedural_event = prefab.AddComponent<HFSMProceduralEvent>();
			Fill(Fill(procedural_event, "event_name_", name), "hfsm_", hfsm);
			Fill(procedural_event, "active_event_supporter_components_", new List<MonoBehaviour> { data });
			foreach (string created in new[] { "after_created_", "after_loaded_" })
			{
				Get<ValrarelEvent>(procedural_event, created).AddTarget(EventTarget(data, initialize, typeof(HFSMProceduralEvent)));
			}
			ActivationCondition condition = new ActivationCondition();
			Fill(Fill(condition, "check_time_", ActivationCheckTime.CreatingMatrix), "check_parallel_count_", true);
			Fill(condition, "required_level_labels_", new List<LevelLabelEnum> { LevelLabelEnum.NarrativeEvent });
			Fill(Fill(condition, "check_additional_rooms_count_", true), "required_additional_rooms_count_", 1);
			Fill(Fill(condition, "check_chapter_", true), "valid_chapters_", new List<MortaPlacesEnum> { MortaPlacesEnum.Cave });
			Fill(procedural_event, "activation_condition_", condition);
			return procedural_event;
		}

		// The refugees' camp raid: its quest room, with its archer goblins, in a level labelled for narrative events.
		private ProceduralEventHandleAsset CampRaid(Transform parent)
		{
			RefugeesCampRaidProceduralEvent raid = Event<RefugeesCampRaidProceduralEvent>(parent, "Refugees camp raid");
			Fill(raid, "archer_goblin_", ArcherGoblinPrefab(parent));
			CampRaidData(parent, raid);
			return EventHandle(raid.gameObject, "Refugees camp raid");
		}

		// Balagoo: its footprints' and its nest's rooms, in the Cave's narrative levels.
		private ProceduralEventHandleAsset Balagoo(Transform parent)
		{
			BalagooProceduralEvent balagoo = Event<BalagooProceduralEvent>(parent, "Balagoo");
			Fill(Fill(balagoo, "valid_chapters_", new List<MortaPlacesEnum> { MortaPlacesEnum.Cave }), "quest_branch_room_count_", 2);
			BalagooData(parent, balagoo);
			return EventHandle(balagoo.gameObject, "Balagoo");
		}

		// The mystic book, its cipher an item of its own.
		private ProceduralEventHandleAsset MysticBook(Transform parent)
		{
			MysticBookProceduralEvent book = Event<MysticBookProceduralEvent>(parent, "Mystic book");
			Fill(book, "cipher_spawn_level_counter_target_range_", new RangeValue(1f, 2f));
			Fill(book, "cipher_inventory_item_", EventItem(parent, "Cipher"));
			return EventHandle(book.gameObject, "Mystic book");
		}

		// The lore room, added to a level labelled for narrative events.
		private ProceduralEventHandleAsset LoreRoom(Transform parent)
		{
			LoreRoomProceduralEvent lore = Event<LoreRoomProceduralEvent>(parent, "Lore room");
			Fill(lore, "activation_level_label_", new List<LevelLabelEnum> { LevelLabelEnum.NarrativeEvent });
			Fill(lore, "active_chance_", SideRoomChance());
			LoreRoomData(parent, lore);
			return EventHandle(lore.gameObject, "Lore room");
		}

		// The item placer: one item, put in a room of its own in a Cave level labelled for gameplay events, while the
		// inventory doesn't hold it.
		private ProceduralEventHandleAsset ItemPlacer(Transform parent)
		{
			ItemPlacerProceduralEvent placer = Event<ItemPlacerProceduralEvent>(parent, "Item placer");
			ItemProceduralNarrativeData item = EventData(new ItemProceduralNarrativeData(), parent, "Placed item");
			Fill(Fill(item, "data_name_", "Old map"), "item_asset_", EventItem(parent, "Old map"));
			Fill(Fill(item, "active_chance_", StatNodeReference.CreateConstMode(1f)), "room_placement_range_", new RangeValue(0.3f, 0.7f));
			Fill(item, "activation_level_labels_", new List<LevelLabelEnum> { LevelLabelEnum.GamePlayEvent });
			Fill(item, "valid_chapters_", new List<MortaPlacesEnum> { MortaPlacesEnum.Cave });
			Fill(Fill(item, "on_gather_text_", "You found"), "end_screen_report_text_", "Found an old map");
			Fill(placer, "datas_", new List<ItemProceduralNarrativeData> { item });
			return EventHandle(placer.gameObject, "Item placer");
		}

		// The gambler event: a gambler in a room of his own, in a level labelled for gameplay events. He asks for one to
		// three of the Cave relics' items and drops a health globe for them.
		private ProceduralEventHandleAsset GamblerEvent(Transform parent)
		{
			GamblerProceduralEvent gambler_event = Event<GamblerProceduralEvent>(parent, "Gambler");
			GameObject prefab = Prefab(parent, "Gambler");
			PooledObjectComponent pooled = prefab.AddComponent<PooledObjectComponent>();
			Gambler gambler = FillAssets(prefab.AddComponent<Gambler>());
			Get<ValrarelEvent>(pooled, "on_acquired_").AddTarget(new ValrarelEventTarget(gambler, "OnAcquired"));
			InGameInteractibleComponent interactible = Get<InGameInteractibleComponent>(gambler, "interactible_");
			interactible.gameObject.AddComponent<CircleCollider2D>().isTrigger = true;
			Get<ValrarelEvent>(interactible, "on_interact_").AddTarget(new ValrarelEventTarget(gambler, "OnInteraction"));
			LootDropParameterAsset globe = Fill(ScriptableObject.CreateInstance<LootDropParameterAsset>(), "drop_chances_", new List<LootTypeDropProbabilityPair> { new LootTypeDropProbabilityPair(LootTypeEnum.HealthGlobe, StatNodeReference.CreateConstMode(1f)) });
			Fill(Get<LootDropperComponent>(gambler, "lootDropper_"), "drop_paramters_chance_", new List<LootDropParametersChance> { new LootDropParametersChance { pPair1 = globe, pPair2 = StatNodeReference.CreateConstMode(1f) } });
			Fill(gambler, "requirements", new[] { new RequirementSet { item = EventItem(parent, "Gambler's coin"), minReq = 1, maxReq = 4 } });
			Fill(gambler_event, "gamblers_", new List<PrefabHandleProbabilityPair> { new PrefabHandleProbabilityPair { pPair1 = PooledHandle(prefab), pPair2 = 1f } });
			Fill(gambler_event, "roome_placement_range", new RangeValue(0.3f, 0.7f));
			return EventHandle(gambler_event.gameObject, "Gambler");
		}

		// The shrine event: a shrine at a shrine point of a level labelled for gameplay events.
		private ProceduralEventHandleAsset ShrineEvent(Transform parent)
		{
			ShrineProceduralEvent shrine = Event<ShrineProceduralEvent>(parent, "Shrine event");
			Fill(Fill(shrine, "shrines_", new[] { ShrinePrefab(parent) }), "spawn_count_", new RangeValue(1f, 1f));
			return EventHandle(shrine.gameObject, "Shrine event");
		}

		// The wave-based challenge: the challenge room, whose waves (two chargers, then three) come once the player is
		// in it, in a level labelled for it.
		private ProceduralEventHandleAsset WaveBasedChallenge(Transform parent)
		{
			WaveBasedChallengeProceduralEvent challenge = Event<WaveBasedChallengeProceduralEvent>(parent, "Wave based challenge");
			PrefabHandle charger = ChargerPrefab(parent);
			WavesDataAsset waves = WavesDataAsset.CreateData(new List<WaveData> { new WaveData(1f, new List<SpawnBatchData> { new SpawnBatchData(charger, 2, 2, 2) }), new WaveData(1f, new List<SpawnBatchData> { new SpawnBatchData(charger, 3, 3, 3) }) });
			Fill(challenge, "waves_", new List<MortaPlaceWaveDataAssetPair> { new MortaPlaceWaveDataAssetPair { pPair1 = MortaPlacesEnum.Cave, pPair2 = waves } });
			Fill(challenge, "activation_level_label_", LevelLabelEnum.WaveBasedChallenge);
			ChallengeRoom(challenge.pTileContainerGeneratorAsset);
			return EventHandle(challenge.gameObject, "Wave based challenge");
		}

		// The mini-boss challenge: the challenge room, whose mini-boss (the goblin queen) comes after its cutscene,
		// in a level labelled for it.
		private ProceduralEventHandleAsset MiniBossChallenge(Transform parent)
		{
			MiniBossChallengeProceduralEvent challenge = Event<MiniBossChallengeProceduralEvent>(parent, "Mini boss challenge");
			ChallengeMiniBossSelectData boss = EventData(new ChallengeMiniBossSelectData(), parent, "Mini boss");
			Fill(Fill(boss, "boss_name_", "Goblin queen"), "boss_", GoblinQueenPrefab(parent));
			Fill(challenge, "mini_boss_", new List<ChallengeMiniBossSelectData> { boss });
			Fill(challenge, "activation_level_label_", LevelLabelEnum.MinibossChallenge);
			ChallengeRoom(challenge.pTileContainerGeneratorAsset);
			return EventHandle(challenge.gameObject, "Mini boss challenge");
		}

		// A challenge's room holds the challenge: its start trigger, its waves' spawner, its cutscene loader, the mini-boss's
		// point, the reward's door and chest, and the procedural events' fight music that the mini-boss's fight plays.
		private void ChallengeRoom(RoomGeneratorAsset room)
		{
			ChallengeRoomComponent challenge = FillAssets(room.GetPrefab().GetComponent<RoomStructureGenerator>().pTileContainerPrefabHandleAsset.GetPrefab().AddComponent<ChallengeRoomComponent>());
			Fill(challenge, "fight_music_", new Valrarel.FMOD.FMODEvent() { pPath = FMODEvents.Story.Procedural_Events.General_Fight });
			GameObject trigger = Get<GameObject>(challenge, "trigger_");
			trigger.AddComponent<CircleCollider2D>().isTrigger = true;
			Get<ValrarelEvent>(trigger.AddComponent<TriggerComponent>(), "on_enter_").AddTarget(new ValrarelEventTarget(challenge, "StartChallenge_EventHandler"));
		}

		// The home's procedural narrative: it wakes before the home is loaded, while the home isn't busy, and plays its
		// one home sequence (a visitor at the door, a blank cutscene) when the day turns to night at the home, once.
		private ProceduralEventHandleAsset HomeEvent(Transform parent)
		{
			HomeProceduralNarrativeComponent home = Event<HomeProceduralNarrativeComponent>(parent, "Home event");
			SequenceAsset sequence = BlankSequence("Visitor at the door");
			Fill(sequence, "guid_", kHomeEventSequenceGUID);
			HomeEventData data = Fill(Fill(new HomeEventData(), "data_name_", "Visitor"), "active_chance_", StatNodeReference.CreateConstMode(1f));
			Fill(Fill(data, "state_", DayPassSequenceStateEnum.DayToNight), "sequence_asset_", sequence);
			Fill(Fill(home, "datas_", new List<HomeEventData> { data }), "non_conditional_active_chance_", StatNodeReference.CreateConstMode(1f));
			return EventHandle(home.gameObject, kHomeEventGUID);
		}

		// A minor event (lady and tiger, sequence puzzle): its prefab put in a room of its own in a level labelled for
		// gameplay events.
		private ProceduralEventHandleAsset Puzzle<T>(Transform parent, string name, string prefab_field, PrefabHandle prefab) where T : ProceduralEventBase
		{
			T puzzle = Event<T>(parent, name);
			Fill(Fill(puzzle, prefab_field, prefab), "activation_level_label_", LevelLabelEnum.GamePlayEvent);
			return EventHandle(puzzle.gameObject, name);
		}

		// The puzzle's prefab: its table with four keys, each stepped on by the player through its trigger.
		private PrefabHandle PuzzlePrefab<T>(Transform parent, string name) where T : MonoBehaviour
		{
			GameObject prefab = Prefab(parent, name + " table");
			PooledObjectComponent pooled = prefab.AddComponent<PooledObjectComponent>();
			T puzzle = FillAssets(prefab.AddComponent<T>());
			Get<ValrarelEvent>(pooled, "on_acquired_").AddTarget(new ValrarelEventTarget(puzzle, "OnAcquired"));
			Fill(puzzle, "rewardPosition", prefab.transform);
			System.Type key_type = typeof(T) == typeof(SequencePuzzle) ? typeof(SequencePuzzleKey) : typeof(LadyAndTigerKey);
			System.Collections.IList keys = (System.Collections.IList)System.Activator.CreateInstance(typeof(List<>).MakeGenericType(key_type));
			for (int i = 0; i < 4; ++i)
			{
				GameObject key_object = new GameObject("Key " + (i + 1));
				key_object.transform.SetParent(prefab.transform, false);
				key_object.transform.localPosition = new Vector2(2f * i - 3f, -2f);
				key_object.AddComponent<CircleCollider2D>().isTrigger = true;
				MonoBehaviour key = (MonoBehaviour)FillAssets(key_object.AddComponent(key_type));
				Fill(key, "trigger_", key_object.AddComponent<TriggerComponent>());
				Get<ValrarelEvent>(key_object.GetComponent<TriggerComponent>(), "on_enter_").AddTarget(new ValrarelEventTarget(key, "OnKeyPressed"));
				keys.Add(key);
			}
			Fill(puzzle, "keys", keys);
			return PooledHandle(prefab);
		}

		// An event's prefab with its component, whose rooms, sequences and other assets are blank ones, whose chance is
		// sure and whose levels are labelled for gameplay events (a field the component doesn't read stays as it is).
		private T Event<T>(Transform parent, string name) where T : ProceduralEventBase
		{
			GameObject prefab = Prefab(parent, name);
			T procedural_event = EventData(prefab.AddComponent<T>(), parent, name);
			foreach (string chance in new[] { "active_chance_", "spawn_chance_", "total_active_chance_" })
			{
				if (typeof(T).GetField(chance, BindingFlags.Instance | BindingFlags.NonPublic) != null)
				{
					Fill(procedural_event, chance, StatNodeReference.CreateConstMode(1f));
				}
			}
			if (typeof(T).GetField("spawn_level_label_", BindingFlags.Instance | BindingFlags.NonPublic) != null)
			{
				Fill(procedural_event, "spawn_level_label_", new List<LevelLabelEnum> { LevelLabelEnum.GamePlayEvent });
			}
			return procedural_event;
		}

		// What an event's data references: each room it adds to a level is a blank room of its own, laid out of a Cave
		// chunk with a layout point of the event's one tag, where its cutscene loaders and replacements go; its in-level
		// sequences are blank cutscenes (a player wait sequence where the field says so), each item and other asset a
		// blank one.
		private T EventData<T>(T target, Transform parent, string name)
		{
			TagPointAsset tag = ScriptableObject.CreateInstance<TagPointAsset>();
			for (System.Type type = target.GetType(); type != null && type != typeof(MonoBehaviour); type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (field.FieldType == typeof(RoomGeneratorAsset) && field.GetValue(target) == null)
					{
						field.SetValue(target, CaveEventRoom(parent, name + " " + field.Name.Trim('_'), tag));
					}
					else if (field.FieldType == typeof(TagPointAsset) && field.GetValue(target) == null)
					{
						field.SetValue(target, tag);
					}
					else if (field.FieldType == typeof(SequenceAsset) && field.GetValue(target) == null)
					{
						string sequence = name + " " + field.Name.Trim('_');
						field.SetValue(target, field.Name.Contains("wait") ? PlayerWaitSequence(sequence) : InLevelSequence(sequence));
					}
				}
			}
			return FillAssets(target);
		}

		// A room that an event adds to a Cave level, laid out of a Cave chunk with a layout point of the event's tag left
		// of its middle (the events' cutscene triggers lie right of their point).
		private RoomGeneratorAsset CaveEventRoom(Transform parent, string name, TagPointAsset tag)
		{
			Chunk chunk = CaveChunk(parent, name);
			GameObject point = new GameObject(name + " point");
			point.transform.SetParent(chunk.transform);
			point.transform.localPosition = Architect.LocationToPosition(2, 5);
			Fill(point.AddComponent<LayoutPoint>(), "spawning_tag_", tag);
			return CaveRoom(parent, name, CaveChunkAsset(chunk));
		}

		// An item that an event puts in a level or asks for.
		private InventoryItemHandle EventItem(Transform parent, string name)
		{
			GameObject prefab = Prefab(parent, name);
			prefab.AddComponent<PooledObjectComponent>();
			InventoryItemHandle item = ScriptableObject.CreateInstance<InventoryItemHandle>();
			item.name = name;
			item.UpdateGUID();
			item.Initialize(prefab, true);
			return item;
		}

		// A target of an event that declares its parameters, set as the editor sets it: the method's parameters are taken
		// from the event's, unless the method is of the older kind that takes a sender and a parameter.
		private static ValrarelEventTarget EventTarget(Behaviour behaviour, string method_name, params System.Type[] event_parameters)
		{
			ValrarelEventTarget target = new ValrarelEventTarget(behaviour, method_name);
			MethodInfo method = behaviour.GetType().GetMethod(method_name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			ParameterInfo[] parameters = method.GetParameters();
			if (parameters.Length != 2 || parameters[0].ParameterType != typeof(object) || parameters[1].ParameterType != typeof(object))
			{
				target.SetTarget(event_parameters, behaviour, method);
			}
			return target;
		}

		// An event's handle: its prefab, named and with an identity that stays from one start to the next.
		private static ProceduralEventHandleAsset EventHandle(GameObject prefab, string guid)
		{
			ProceduralEventHandleAsset handle = ScriptableObject.CreateInstance<ProceduralEventHandleAsset>();
			handle.name = prefab.name;
			Fill(handle, "guid_", guid);
			handle.Initialize(prefab, false);
			return handle;
		}
		#endregion
	}
}
