// The in-run gameplay events' level data, as the level editor saves it for the Cave: the rooms they add laid out of Cave
// chunks with the tag points their placement looks for, the halls' side doors those rooms hang on, the exploration pass
// that tells a room's discovery, and the events' prefabs (the gambler's price, the puzzles' tables and keys with the clips
// whose events run them, the placed item, the challenges' rooms, the mini-boss's cutscenes); built in code the way the
// engine's loader builds them from the scene and prefab files.
using System;
using System.Collections.Generic;
using UnityEngine;
using Valrarel;
using Valrarel.Data;
using Valrarel.Events;
using Valrarel.Handle;
using Priterix.Inventory;
using Priterix.InRunMinorEvents;
using Priterix.LevelGeneration;
using Priterix.LevelGeneration.Copenhagen;
using Priterix.LevelGeneration.Exploration;
using Priterix.LevelGeneration.Smith;
using Priterix.Loot;
using Priterix.Morta;
using Priterix.Narrative;
using Priterix.Player;
using Priterix.ThirdParties.CinemaDirector;
using CinemaDirector;
using Priterix.SollaDor;
using Priterix.Sollador;
using Priterix.Utilities;

namespace Priterix.Boot
{
	public partial class BootScene
	{
		#region Gameplay events
		// The labels that the start program's --labels option (or a test) gives the Cave's first level in place of its own
		// (kCaveLevelLabels), with three spare rooms.
		public List<LevelLabelEnum> pLevelLabels { get; set; } = new List<LevelLabelEnum>();

		private void LocalLevelLabels(LevelDesignParameters parameters)
		{
			if (pLevelLabels.Count > 0)
			{
				Fill(parameters, "labels_", pLevelLabels);
				parameters.pProceduralParameters.pSupportedAdditionalRoomCount = 3;
			}
		}

		// The Cave's level as the gameplay events need it (its exploration pass tells of a room's discovery, CaveCutscenes):
		// its halls' side doors, where an added room hangs, and a shrine point in each hall; then the events' rooms and
		// prefabs.
		private void GameplayEventLevel(GameObject level, Transform parent, RoomCollectionAsset rooms)
		{
			ShrineProceduralEvent shrine = parent.GetComponentInChildren<ShrineProceduralEvent>(true);
			foreach (ChunkAsset asset in rooms.pDefaultTileContainerGenerator.GetNormalPrefab().GetComponent<RoomStructureGenerator>().GetChapterChunks(MortaPlacesEnum.Cave))
			{
				Chunk hall = asset.GetNormalPrefab().GetComponent<Chunk>();
				foreach (Door door in hall.pDoorsData)
				{
					Fill(door, "applicable_path_type_", PathTypeEnum.MainPath | PathTypeEnum.SidePath);
				}
				Fill(hall, "side_door_packs_count_", hall.pDoorsData.Count);
				EventPoint(hall, "Shrine point", new Vector2(7f, 1f), Get<TagPointAsset>(shrine, "shrine_spawn_tag_"));
			}
			Fill(shrine, "general_verbose_", true);
			GamblerData(parent);
			PuzzleData<SequencePuzzleProceduralEvent>(parent, "sequence_puzzle_room_", "sequence_puzzle_prefabe_handle_");
			PuzzleData<LadyAndTigerProceduralEvent>(parent, "lady_tiger_room_", "lady_and_tiger_prefabe_handle_");
			ItemProceduralNarrativeData item = Get<List<ItemProceduralNarrativeData>>(parent.GetComponentInChildren<ItemPlacerProceduralEvent>(true), "datas_")[0];
			EventRoomChunk(parent, item.pOptionalTileContainer, item.pOptionalTagAsset);
			PlacedItem(parent, item.pItemAsset, "Old map");
			WaveChallengeData(parent);
			MiniBossChallengeData(parent);
			// The gambler and the puzzles wake at even chances in a level labelled for them, so that the level's spare rooms go
			// to those that woke (the item placer, which wakes in every level, takes one surely).
			foreach (ProceduralEventBase room_event in new ProceduralEventBase[] { parent.GetComponentInChildren<GamblerProceduralEvent>(true), parent.GetComponentInChildren<SequencePuzzleProceduralEvent>(true), parent.GetComponentInChildren<LadyAndTigerProceduralEvent>(true) })
			{
				Fill(room_event, room_event is GamblerProceduralEvent ? "spawn_chance_" : "active_chance_", StatNodeReference.CreateConstMode(0.5f));
			}
		}

		// The gambler's room: a Cave chunk with his point in its middle, his price one or two of the common parts (the
		// chest's), his room's discovery told by the exploration pass.
		private void GamblerData(Transform parent)
		{
			GamblerProceduralEvent gambler_event = Fill(parent.GetComponentInChildren<GamblerProceduralEvent>(true), "general_verbose_", true);
			EventRoomChunk(parent, Get<RoomGeneratorAsset>(gambler_event, "gambler_rooms_"), Get<TagPointAsset>(gambler_event, "gambler_spawn_tag_"));
			Gambler gambler = Get<List<PrefabHandleProbabilityPair>>(gambler_event, "gamblers_")[0].pPair1.GetPrefab().GetComponent<Gambler>();
			InventoryItemHandle common_part = Get<InventoryItemHandle>(parent.GetComponentInChildren<LootStaticDataContainer>(true), "common_part_inventory_asset");
			Fill(gambler, "requirements", new[] { new RequirementSet { item = common_part, minReq = 1, maxReq = 3 } });
			Get<InGameInteractibleComponent>(gambler, "interactible_").GetComponent<CircleCollider2D>().radius = 3f;
			StateClips(gambler.gameObject, 0.5f, "Refuse", "Give", "Null");
			Fill(gambler, "animator_", gambler.GetComponent<Animator>());
		}

		// A puzzle's room (the sequence puzzle's, Lady and Tiger's): a Cave chunk with the table's point in its middle and a
		// spawn area whose chargers come for a wrong key, and whose room music the event sets. Its table opens as the player
		// comes near (its clip activates the keys, each key's activation enables its trigger), and its reward opens the
		// table and drops a health globe. Lady and Tiger's table has a key for each of its three outcomes, whose trigger
		// clip plays it out.
		private void PuzzleData<T>(Transform parent, string room_field, string table_field) where T : ProceduralEventBase
		{
			T puzzle_event = Fill(parent.GetComponentInChildren<T>(true), "general_verbose_", true);
			RoomGeneratorAsset room = Get<RoomGeneratorAsset>(puzzle_event, room_field);
			SpawnArea(EventRoomChunk(parent, room, Get<TagPointAsset>(puzzle_event, "events_spawn_tag_")), new Vector2(2f, 6f), new Vector2(6f, 6f));
			room.GetNormalPrefab().GetComponent<RoomStructureGenerator>().pTileContainerPrefabHandleAsset.GetPrefab().AddComponent<RoomMusicComponent>();
			MonoBehaviour table = (MonoBehaviour)Get<PrefabHandle>(puzzle_event, table_field).GetPrefab().GetComponent(typeof(T) == typeof(SequencePuzzleProceduralEvent) ? typeof(SequencePuzzle) : typeof(LadyAndTiger));
			AnimatorOverrideController clips = StateClips(table.gameObject, 0.5f, "Table Idle", "Tiger Trigger");
			Fill(table, "animator_", table.GetComponent<Animator>());
			event_states_[clips].AddRange(new[] { "Opening", "Lady Trigger", "Reward" });
			clips["Opening"] = EventClip("Opening", 1f, "ActivateKeys", "ActivationOver");
			clips["Lady Trigger"] = EventClip("Lady Trigger", 1f, "OpenReward");
			clips["Reward"] = EventClip("Reward", 0.5f, "Reward");
			Fill(Fill(table, "patterns_", new[] { ChargerPattern() }), "physicColliders_", new Collider2D[0]);
			Fill(Get<Priterix.Sound.LadyAndTigerFMODEventHandler>(table, "lady_and_tiger_fmod_event_handler_"), "sound_emitter_", Emitters(table.gameObject, "Sound", 1));
			RewardGlobe(Get<LootDropperComponent>(table, "loot"));
			System.Collections.IList keys = Get<System.Collections.IList>(table, "keys");
			if (table is LadyAndTiger)
			{
				UnityEngine.Object.DestroyImmediate(((MonoBehaviour)keys[3]).gameObject);
				keys.RemoveAt(3);
			}
			foreach (MonoBehaviour key in keys)
			{
				clips = StateClips(key.gameObject, 0.5f, "Idle", "Key Idle", "Key Disabled", "Key Tiger", "Key Tiger Enemy", "Key Disabling", "Key Lady", "Key Enabled");
				Fill(key, "animator_", key.GetComponent<Animator>());
				event_states_[clips].AddRange(new[] { "Key Activation", "Key Trigger" });
				clips["Key Activation"] = EventClip("Key Activation", 0.5f, "ActivateAnimationOver");
				clips["Key Trigger"] = EventClip("Key Trigger", 0.5f, "OnDisabled");
			}
		}

		// The wave-based challenge's room (a room's objects lie from its first tile): a Cave chunk; the player coming within
		// three units of its middle starts the
		// challenge (its doors close), whose waves' chargers come at two points above its middle, a wave at a time, the
		// screen telling each wave; all dead, the challenge is done and the doors open.
		private void WaveChallengeData(Transform parent)
		{
			WaveBasedChallengeProceduralEvent challenge_event = Fill(parent.GetComponentInChildren<WaveBasedChallengeProceduralEvent>(true), "general_verbose_", true);
			EventRoomChunk(parent, challenge_event.pTileContainerGeneratorAsset, null);
			ChallengeRoomComponent challenge = challenge_event.pTileContainerGeneratorAsset.GetNormalPrefab().GetComponent<RoomStructureGenerator>().pTileContainerPrefabHandleAsset.GetPrefab().GetComponent<ChallengeRoomComponent>();
			GameObject trigger = Get<GameObject>(challenge, "trigger_");
			trigger.GetComponent<CircleCollider2D>().radius = 3f;
			trigger.transform.localPosition = Architect.LocationToPosition(4, 4);
			Fill(Get<InGameCutsceneLoaderComponent>(challenge, "cutscene_loader_"), "initialize_mode_", ActivationModeEnum.Manual);
			Valrarel.Spawn.WaveBasedSpawnManagerComponent waves = Get<Valrarel.Spawn.WaveBasedSpawnManagerComponent>(challenge, "wave_manager_");
			waves.transform.localPosition = Architect.LocationToPosition(4, 4);
			waves.enabled = false;
			Get<ValrarelEvent>(waves, "on_wave_started_").AddTarget(new ValrarelEventTarget(challenge, "WaveStarted_EventHandler"));
			Valrarel.Spawn.PooledObjectSpawnerComponent spawner = waves.gameObject.AddComponent<Valrarel.Spawn.PooledObjectSpawnerComponent>();
			spawner.enabled = false;
			List<Transform> points = new List<Transform>();
			foreach (Vector2 offset in new[] { new Vector2(-4f, 4f), new Vector2(4f, 4f) })
			{
				Transform point = new GameObject("Spawn point").transform;
				point.SetParent(waves.transform, false);
				point.localPosition = offset;
				points.Add(point);
			}
			Valrarel.Spawn.SpawnpointsManagerComponent spawn_points = Fill(waves.gameObject.AddComponent<Valrarel.Spawn.SpawnpointsManagerComponent>(), "m_spawnpoints", points.ToArray());
			Fill(Fill(Fill(spawner, "spawn_check_delay_", 0.5f), "spawn_point_manager_", spawn_points), "spawned_objects_parent_transform_", waves.transform);
			Fill(waves, "spawner_components_", new List<Valrarel.Spawn.PooledObjectSpawnerComponent> { spawner });
		}

		// An item lying in a level where it was put (not thrown there): a player takes it with the interaction key. Its asset is
		// listed, so that the inventory finds it by its GUID.
		private void PlacedItem(Transform parent, InventoryItemHandle handle, string name)
		{
			Fill(Fill(handle, "display_name_", name), "guid_", name);
			GameObject prefab = Prefab(parent, name);
			prefab.AddComponent<Valrarel.Pool.PooledObjectComponent>();
			InventoryItemComponent item = Fill(prefab.AddComponent<InventoryItemComponent>(), "sprite_renderer_", prefab.AddComponent<SpriteRenderer>());
			GameObject interactible_object = new GameObject("Interactible");
			interactible_object.transform.SetParent(prefab.transform, false);
			interactible_object.AddComponent<CircleCollider2D>().isTrigger = true;
			Get<ValrarelEvent>(interactible_object.AddComponent<InGameInteractibleComponent>(), "on_interact_").AddTarget(new ValrarelEventTarget(item, "OnInteract_EventHandler"));
			Fill(Fill(item, "in_game_interactible_", interactible_object), "objects_to_disable_", new GameObject[0]);
			handle.Initialize(prefab, true);
			GameObject collection = new GameObject(name + " asset");
			collection.transform.SetParent(parent);
			Fill(collection.AddComponent<IdentifiableAssetCollectionComponent>(), "assets_", new List<IdentifiableAsset> { handle });
		}

		// The mini-boss challenge's room: a Cave chunk, its start trigger, cutscene loader and mini-boss's point at its middle.
		private void MiniBossChallengeData(Transform parent)
		{
			MiniBossChallengeProceduralEvent challenge_event = Fill(parent.GetComponentInChildren<MiniBossChallengeProceduralEvent>(true), "general_verbose_", true);
			EventRoomChunk(parent, challenge_event.pTileContainerGeneratorAsset, null);
			ChallengeRoomComponent challenge = challenge_event.pTileContainerGeneratorAsset.GetNormalPrefab().GetComponent<RoomStructureGenerator>().pTileContainerPrefabHandleAsset.GetPrefab().GetComponent<ChallengeRoomComponent>();
			GameObject trigger = Get<GameObject>(challenge, "trigger_");
			trigger.GetComponent<CircleCollider2D>().radius = 3f;
			InGameCutsceneLoaderComponent loader = Fill(Get<InGameCutsceneLoaderComponent>(challenge, "cutscene_loader_"), "initialize_mode_", ActivationModeEnum.Manual);
			CircleCollider2D collider = Get<CircleCollider2D>(loader, "collider_");
			collider.isTrigger = true;
			Get<ValrarelEvent>(collider.gameObject.AddComponent<Plugins.Physics.TriggerComponent>(), "on_enter_").AddTarget(new ValrarelEventTarget(loader, "PlayerEnteredTrigger_EventHandler"));
			foreach (Transform middle in new[] { trigger.transform, loader.transform, Get<Transform>(challenge, "boss_spawn_position_") })
			{
				middle.localPosition = Architect.LocationToPosition(4, 4);
			}
			ChallengeMiniBossSelectData boss = Get<List<ChallengeMiniBossSelectData>>(challenge_event, "mini_boss_")[0];
			Fill(Fill(boss, "player_wait_sequence_", MiniBossSequence(parent, "Mini boss wait", true)), "main_sequence_", MiniBossSequence(parent, "Mini boss entrance", false));
		}

		// The mini-boss's cutscenes, a second each, played where the room's cutscene loader stands: the player-wait sequence
		// loops while the player's AI walks him to its start point, four units below the middle; the main sequence (the
		// mini-boss's entrance) takes the players' entities from there and gives the players back at the same point.
		private SequenceAsset MiniBossSequence(Transform parent, string name, bool wait)
		{
			GameObject prefab = Prefab(parent, name);
			prefab.AddComponent<Valrarel.Pool.PooledObjectComponent>();
			SequenceComponent sequence = prefab.AddComponent<SequenceComponent>();
			sequence.pOnStarted.AddTarget(new ValrarelEventTarget(prefab.AddComponent<CinemaDirectorSequenceComponent>(), "StartSequence"));
			prefab.AddComponent<Cutscene>().Duration = 1f;
			Transform start = new GameObject("Start position").transform;
			start.SetParent(prefab.transform, false);
			start.localPosition = new Vector2(0f, -4f);
			if (wait)
			{
				PlayerWaitTrack(prefab);
				Fill(prefab.AddComponent<CinemaDirectorPlayerWaitComponent>(), "start_positions_", new[] { start });
			}
			else
			{
				Fill(Fill(prefab.AddComponent<InGameCutsceneDataComponent>(), "start_positions_", new[] { start }), "finish_positions_", new[] { start });
			}
			SequenceAsset asset = ScriptableObject.CreateInstance<SequenceAsset>();
			asset.name = name;
			asset.Initialize(prefab, true);
			return asset;
		}

		// A room that an event adds, laid out of a Cave chunk with a layout point of the event's tag in its middle.
		private Chunk EventRoomChunk(Transform parent, RoomGeneratorAsset room, TagPointAsset tag)
		{
			Chunk chunk = CaveChunk(parent, room.name);
			if (tag != null)
			{
				EventPoint(chunk, tag.name + " point", new Vector2(4f, 4f), tag);
			}
			Fill(room.GetNormalPrefab().GetComponent<RoomStructureGenerator>(), "supporting_chunks_", new List<ChapterChunks> { new ChapterChunks(new List<MortaPlacesEnum> { MortaPlacesEnum.Cave }, new List<ChunkAsset> { CaveChunkAsset(chunk) }) });
			room.AssetCreated();
			return chunk;
		}

		private static void EventPoint(Chunk chunk, string name, Vector2 location, TagPointAsset tag)
		{
			GameObject point = new GameObject(name);
			point.transform.SetParent(chunk.transform);
			point.transform.localPosition = Architect.LocationToPosition(location);
			Fill(point.AddComponent<LayoutPoint>(), "spawning_tag_", tag);
		}

		// An enemy spawn area in a room's chunk, with a spot of a tile's radius at each location.
		private static void SpawnArea(Chunk chunk, params Vector2[] locations)
		{
			GameObject area = new GameObject("Enemy spawn area");
			area.transform.SetParent(chunk.transform);
			area.AddComponent<BoxCollider2D>().isTrigger = true;
			List<SmithSpawnAreaComponent> spots = new List<SmithSpawnAreaComponent>();
			foreach (Vector2 location in locations)
			{
				SmithSpawnAreaComponent spot = new GameObject("Spot").AddComponent<SmithSpawnAreaComponent>();
				spot.transform.SetParent(area.transform);
				spot.transform.localPosition = Architect.LocationToPosition(location);
				spot.pRadius = 1f;
				spots.Add(spot);
			}
			Fill(area.AddComponent<EnemySpawnAreaComponent>(), "areas_", spots);
		}

		// Two chargers, the pattern an event's ambush brings.
		private EnemySpawnPattern ChargerPattern()
		{
			EnemySpawnPattern chargers = ScriptableObject.CreateInstance<EnemySpawnPattern>();
			chargers.name = "Event chargers";
			PrefabHandleCountRangePair pair = new PrefabHandleCountRangePair();
			Fill(Fill(pair, "spawning_object_handle_", pChampionCharger), "count_range_", new RangeValue(2f, 2f));
			return Fill(Fill(chargers, "difficulty_", EnemyPatternDifficulty.Easy), "spawning_objects_", new List<PrefabHandleCountRangePair> { pair });
		}

		// A reward's dropper: a health globe, surely.
		private static void RewardGlobe(LootDropperComponent dropper)
		{
			LootDropParameterAsset globe = Fill(ScriptableObject.CreateInstance<LootDropParameterAsset>(), "drop_chances_", new List<LootTypeDropProbabilityPair> { new LootTypeDropProbabilityPair(LootTypeEnum.HealthGlobe, StatNodeReference.CreateConstMode(1f)) });
			Fill(dropper, "drop_paramters_chance_", new List<LootDropParametersChance> { new LootDropParametersChance { pPair1 = globe, pPair2 = StatNodeReference.CreateConstMode(1f) } });
		}

		// The gameplay events' own animations (the gambler's answer, a puzzle's table and keys), which show what the event
		// does: each animator's state is printed on the frame where it changes.
		private static readonly Dictionary<RuntimeAnimatorController, List<string>> event_states_ = new Dictionary<RuntimeAnimatorController, List<string>>();
		private readonly Dictionary<Animator, string> reported_event_states_ = new Dictionary<Animator, string>();

		private void ReportEvents(int frame)
		{
			foreach (Animator animator in UnityEngine.Object.FindObjectsOfType<Animator>())
			{
				List<string> states;
				string last;
				if (animator.runtimeAnimatorController != null && event_states_.TryGetValue(animator.runtimeAnimatorController, out states))
				{
					AnimatorStateInfo info = animator.GetCurrentAnimatorStateInfo(0);
					string state = states.Find(name => info.IsName(name)) ?? string.Empty;
					if (state.Length > 0 && (!reported_event_states_.TryGetValue(animator, out last) || last != state))
					{
						Console.WriteLine("[event] frame " + frame + " " + (animator.transform.parent != null && animator.transform.parent.GetComponent<Animator>() != null ? animator.transform.parent.name + "/" : "") + animator.name + ": " + state);
					}
					reported_event_states_[animator] = state;
				}
			}
		}

		// An animator on the object itself (its clips' events call the object's components), with a clip of the given
		// length for each state.
		private static AnimatorOverrideController StateClips(GameObject owner, float length, params string[] states)
		{
			Animator animator = owner.GetComponent<Animator>() ?? owner.AddComponent<Animator>();
			AnimatorOverrideController clips = new AnimatorOverrideController();
			foreach (string state in states)
			{
				clips[state] = EventClip(state, length);
			}
			animator.runtimeAnimatorController = clips;
			event_states_[clips] = new List<string>(states);
			return clips;
		}

		// A clip whose events call the given methods, one after the other, the last at its end.
		private static AnimationClip EventClip(string name, float length, params string[] methods)
		{
			AnimationClip clip = new AnimationClip() { name = name };
			clip.SetCurve("", typeof(Transform), "localScale.x", AnimationCurve.Linear(0f, 1f, length, 1f));
			for (int i = 0; i < methods.Length; ++i)
			{
				clip.AddEvent(new AnimationEvent() { time = length * (i + 1) / methods.Length, functionName = methods[i] });
			}
			return clip;
		}
		#endregion
	}
}
