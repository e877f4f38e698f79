// The Cave's ordinary levels as the game's level editor saves them: the procedural level's parameters, its room
// generators and their chunk prefabs, and the passes that fill the rooms, built in code the way the engine's loader
// builds them from the scene and prefab files.
using System.Collections.Generic;
using UnityEngine;
using Valrarel;
using Valrarel.Events;
using Valrarel.Handle;
using Valrarel.Pool;
using Priterix.AI.Pathfinding;
using Priterix.Castle;
using Priterix.LevelGeneration;
using Priterix.LevelGeneration.Copenhagen;
using Priterix.LevelGeneration.Environment;
using Priterix.LevelGeneration.Geometry;
using Priterix.LevelGeneration.KeyMaker;
using Priterix.LevelGeneration.Players;
using Priterix.LevelGeneration.Smith;
using Priterix.Morta;
using Priterix.Utilities;

namespace Priterix.Boot
{
	public partial class BootScene
	{
		#region Cave generation
		private const int kChunkSize = 9;

		// The labels that the Cave's procedural level carries (its level design parameters' labels, as the level editor
		// saves them): the in-run events that ask for a label wake only in a level that carries it.
		private static readonly LevelLabelEnum[] kCaveLevelLabels = { LevelLabelEnum.NarrativeEvent };

		// The folder where the Cave's level scene records its level trace (the start program's --trace), none if null.
		public string pTraceDirectory { get; set; }

		// The level trace log that a reader in the boot scene reads back (the start program's --read-trace), none if null.
		public string pTraceLog { get; set; }

		// The level trace view of the Cave's level scene, recording the setup's trace into the trace folder.
		private void LevelTrace(LevelSceneSetuperComponent setuper)
		{
			LevelTraceComponent trace = setuper.gameObject.AddComponent<LevelTraceComponent>();
			Fill(Fill(trace, "level_trace_state_container_", setuper), "is_log_recording_enabled_", true);
			Fill(trace, "recording_directory_", pTraceDirectory);
		}

		// The boot scene's level trace reader, which reads the log back a step each tenth of a second; each step read is
		// printed, with the area of each room created.
		private void LevelTraceReader(Transform managers)
		{
			GameObject holder = new GameObject("Level trace reader");
			holder.SetActive(false);
			holder.transform.SetParent(managers);
			LevelTraceLogReader reader = Fill(Fill(holder.AddComponent<LevelTraceLogReader>(), "log_file_name_", pTraceLog), "delay_", 0.1f);
			reader.RegisterMatrixStructureCreated(() => System.Console.WriteLine("[trace] read " + pTraceLog + ": commit " + reader.GetCommitHash() + ", " + reader.GetMatrixStructure().pTileContainersCount + " rooms"));
			reader.RegisterStateInvalidateCallback(() =>
			{
				LevelTraceEvent step = reader.GetTraceState().pLastDoneEvent;
				System.Console.WriteLine("[trace] step " + step.pEvent + (step.pEvent == LevelTraceEventEnum.RoomCreated ? " room " + step.pTileContainerID + " at " + reader.GetTraceState().pProxyCollection.GetTileContainerProxy(step.pTileContainerID).pArea : string.Empty));
			});
			holder.SetActive(true);
		}

		// The Cave's level is procedural: its main path is three or four rooms long, one-tile doors joining them: the
		// start room (tagged as the players' room, their spawning tag on its middle tile) first, the exit room last, and
		// halls between them. The level's passes: the key maker's doors between rooms (always open to players, whose
		// pathfinding connection lets only players through), the environment (tiles with no art of their own) and the
		// geometry that gives each run of wall tiles its box on the high obstacle layer, the Smith pass that fills the
		// halls' spawn areas, and the link pass that draws the level's minimap.
		private void CaveGeneration(GameObject level, Transform parent, PlayersMatrixPassDataGenerator players)
		{
			CargoComponent cargo = parent.GetComponent<CargoComponent>();
			LevelDesignParameters parameters = level.GetComponent<LevelDesigner>().pLevelDesignParameters;
			ProceduralLevelDesignParameters procedural = parameters.pProceduralParameters;
			procedural.pDoorsWidthRange = new RangeValue(1f, 1f);
			procedural.pStructure.pMainPathLengthRange = new RangeValue(3f, 4f);
			Fill(parameters, "labels_", new List<LevelLabelEnum>(kCaveLevelLabels));
			procedural.pSupportedAdditionalRoomCount = 1;
			RoomCollectionAsset rooms = ScriptableObject.CreateInstance<RoomCollectionAsset>();
			Fill(procedural.pStructure, "rooms_", rooms);
			rooms.pDefaultTileContainerGenerator = CaveRoom(parent, "Cave hall", CaveHall(parent, "Cave hall", new Vector2(4f, 4f), new Vector2(3f, 1f)), CaveHall(parent, "Cave pillars", new Vector2(3f, 6f), new Vector2(1f, 1f), new Vector2(5f, 2f), new Vector2(1f, 1f)));

			TagPointAsset player_spawning = ScriptableObject.CreateInstance<TagPointAsset>();
			Fill(Fill(players, "mode_", PlayersMatrixPassDataGenerator.Mode.PlayerSpawningTag), "player_spawning_tag_", player_spawning);
			cargo.pPlayersTileContainerTagAsset.UpdateGUID();
			Chunk start = CaveChunk(parent, "Cave start");
			Fill(start.pTiles.FindTile(new Vector2(4f, 4f)), "spawning_tags_", new List<TagPointAsset> { player_spawning });
			RoomGeneratorAsset start_room = CaveRoom(parent, "Cave start", CaveChunkAsset(start));
			start_room.GetNormalPrefab().GetComponent<RoomGenerator>().pTileContainerTags.Add(cargo.pPlayersTileContainerTagAsset);
			rooms.AddRoom(start_room, false, new[] { new RoomPlacementOptionParameters(-1, new RangeValue(0f, 0f), false) }, string.Empty);
			Chunk exit = CaveChunk(parent, "Cave exit");
			rooms.AddRoom(CaveRoom(parent, "Cave exit", CaveChunkAsset(exit)), false, new[] { new RoomPlacementOptionParameters(-1, new RangeValue(1f, 1f), false) }, string.Empty);

			KeyMakerMatrixPassDataLoader key_maker = level.GetComponentInChildren<KeyMakerMatrixPassDataLoader>(true);
			PrefabHandle door = CaveDoorPrefab(parent);
			Fill(Fill(key_maker, "horizontal_door_prefab_", door), "vertical_door_prefab_", door);
			GameObject environment = new GameObject("Environment pass");
			environment.transform.SetParent(level.transform);
			Fill(environment.AddComponent<EnvironmentMatrixPassDataLoader>(), "environment_", ScriptableObject.CreateInstance<CaveEnvironment>());
			FillAssets(parent.gameObject.AddComponent<EnvironmentMatrixPassStaticDataContainer>());
			environment.AddComponent<GeometryMatrixPassDataLoader>();
			GameObject box = Prefab(parent, "Box physic");
			box.layer = LayerMask.NameToLayer("ObstacleHigh");
			box.AddComponent<PooledObjectComponent>();
			Fill(box.AddComponent<BoxPhysicComponent>(), "collider_", box.AddComponent<BoxCollider2D>());
			Fill(cargo, "box_physic_prefab_handle_", PooledHandle(box));
			CaveSmith(level, parent);
			CaveCutscenes(level, parent);
			CaveMinimap(level, parent);
			CaveWayOut(level, parent, exit.transform, start.transform);
			GameplayEventLevel(level, parent, rooms);
			KidEscortLevel(parent, start);
			LocalLevelLabels(parameters);
		}

		// A chunk prefab of the Cave as the level editor saves it: nine tiles a side, walls round the ground, a one-tile
		// door of its own pack in the middle of each side, for the main path. Its tiles have no art of their own (their
		// renderer shows the level editor's colours).
		private Chunk CaveChunk(Transform parent, string name)
		{
			Chunk chunk = Prefab(parent, name + " chunk").AddComponent<Chunk>();
			for (int x = 0; x < kChunkSize; ++x)
			{
				for (int y = 0; y < kChunkSize; ++y)
				{
					Tile tile = new GameObject("Tile " + x + "," + y, typeof(SpriteRenderer)).AddComponent<Tile>();
					tile.transform.SetParent(chunk.transform);
					tile.pLocalLocation = new Vector2(x, y);
					bool wall = x == 0 || y == 0 || x == kChunkSize - 1 || y == kChunkSize - 1;
					Fill(Fill(tile, "tile_physic_enum_", wall ? TilePhysicEnum.Wall : TilePhysicEnum.Ground), "initial_tile_physic_enum_", wall ? TilePhysicEnum.Wall : TilePhysicEnum.Ground);
					Fill(tile, "set_sprite_", false);
					chunk.pTiles.Add(tile);
				}
			}
			foreach (DirectionEnum direction in new[] { DirectionEnum.Left, DirectionEnum.Right, DirectionEnum.Up, DirectionEnum.Down })
			{
				Door door = new GameObject("Door " + direction).AddComponent<Door>();
				door.transform.SetParent(chunk.transform);
				Fill(Fill(door, "direction_", direction), "pack_index_", chunk.pDoorsData.Count);
				Fill(door, "applicable_path_type_", PathTypeEnum.MainPath);
				door.SetDoorTiles(new List<Tile> { chunk.pTiles.FindTile(new Vector2(4f, 4f) + direction.GetVector() * 4f) });
				chunk.pDoorsData.Add(door);
			}
			return chunk;
		}

		// A hall of the Cave: rocks (boxes on the high obstacle layer, given as tile location and size in tiles pairs)
		// stand in it, and its enemy spawn area has a spot of a tile's radius in two corners.
		private ChunkAsset CaveHall(Transform parent, string name, params Vector2[] rocks)
		{
			Chunk chunk = CaveChunk(parent, name);
			for (int i = 0; i < rocks.Length; i += 2)
			{
				GameObject rock = new GameObject("Rock");
				rock.layer = LayerMask.NameToLayer("ObstacleHigh");
				rock.transform.SetParent(chunk.transform);
				rock.transform.localPosition = Architect.LocationToPosition(rocks[i]);
				rock.AddComponent<BoxCollider2D>().size = rocks[i + 1] * 2f;
			}
			SpawnArea(chunk, new Vector2(2f, 2f), new Vector2(6f, 6f));
			return CaveChunkAsset(chunk);
		}

		private static ChunkAsset CaveChunkAsset(Chunk chunk)
		{
			ChunkAsset asset = ScriptableObject.CreateInstance<ChunkAsset>();
			asset.name = chunk.name;
			asset.Initialize(chunk.gameObject, false);
			asset.AssetCreated();
			return asset;
		}

		// A room generator asset of the Cave: its prefab's structure generator lays the room out of one of its chunks, in
		// a blank room.
		private RoomGeneratorAsset CaveRoom(Transform parent, string name, params ChunkAsset[] chunks)
		{
			GameObject generator = Prefab(parent, name + " room generator");
			generator.AddComponent<RoomGenerator>();
			RoomStructureGenerator structure = generator.AddComponent<RoomStructureGenerator>();
			Fill(structure, "supporting_chunks_", new List<ChapterChunks> { new ChapterChunks(new List<MortaPlacesEnum> { MortaPlacesEnum.Cave }, new List<ChunkAsset>(chunks)) });
			GameObject room = Prefab(parent, name + " room");
			room.AddComponent<RoomComponent>();
			PrefabHandle room_handle = ScriptableObject.CreateInstance<PrefabHandle>();
			room_handle.Initialize(room, false);
			structure.pTileContainerPrefabHandleAsset = room_handle;
			RoomGeneratorAsset asset = RoomGeneratorAsset.CreateAsset(generator, name);
			asset.name = name;
			asset.AssetCreated();
			return asset;
		}

		// The door that the key maker puts at each room's entrance: always open, its pathfinding connection open to the
		// players alone.
		private PrefabHandle CaveDoorPrefab(Transform parent)
		{
			GameObject root = Prefab(parent, "Cave door");
			PooledObjectComponent pooled = root.AddComponent<PooledObjectComponent>();
			PlayerOnlyDoorComponent door = root.AddComponent<PlayerOnlyDoorComponent>();
			TankInterRoomConnectionComponent connection = Fill(root.AddComponent<TankInterRoomConnectionComponent>(), "passes_", TankDoorPassingEnum.Player);
			Get<ValrarelEvent>(pooled, "on_acquired_").AddTarget(new ValrarelEventTarget(door, "OnAcquired_EventHandler"));
			Get<ValrarelEvent>(door, "on_change_").AddTarget(new ValrarelEventTarget(connection, "EventHandler_UpdateConnection"));
			return PooledHandle(root);
		}

		// The Smith pass: each spawn area of the level's rooms gets an easy pattern of a spitter worm and two of the chargers
		// that may be champions, each of them a champion by even chances (the spitter's chance passes to a charger).
		private void CaveSmith(GameObject level, Transform parent)
		{
			GameObject smith = new GameObject("Smith pass");
			smith.transform.SetParent(level.transform);
			SmithDificultyFloatPair easy = new SmithDificultyFloatPair();
			Fill(Fill(easy, "pair1_", EnemyPatternDifficulty.Easy), "pair2_", 1f);
			EnemySpawnPattern chargers = ScriptableObject.CreateInstance<EnemySpawnPattern>();
			chargers.name = "Cave chargers";
			PrefabHandleCountRangePair pair = new PrefabHandleCountRangePair();
			Fill(Fill(pair, "spawning_object_handle_", pChampionCharger), "count_range_", new RangeValue(2f, 2f));
			PrefabHandleCountRangePair spitter = new PrefabHandleCountRangePair();
			Fill(Fill(spitter, "spawning_object_handle_", SpitterWormPrefab(parent)), "count_range_", new RangeValue(1f, 1f));
			Fill(Fill(chargers, "difficulty_", EnemyPatternDifficulty.Easy), "spawning_objects_", new List<PrefabHandleCountRangePair> { spitter, pair });
			SmithPassDataLoader loader = Fill(smith.AddComponent<SmithPassDataLoader>(), "difficulty_chances_", new List<SmithDificultyFloatPair> { easy });
			Fill(Fill(loader, "patterns_", new[] { chargers }), "champion_chance_", 0.5f);
		}
		#endregion
	}
}
