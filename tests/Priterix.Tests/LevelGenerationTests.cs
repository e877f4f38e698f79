/*
 * Tests level generation and its trace log in Unity scenes that are either built in code or booted
 * through the start program. The helpers make inactive prefabs, wrap them in prefab handle assets,
 * and build 5x5 chunk assets and room generators from them. They also set up a procedural level
 * scene whose designer is driven frame by frame through Generate, and Engine.Fill sets serialized
 * fields by name. The tests then check the Matrix singleton: rooms joined door to door, a branch
 * room on a side-path door, a failed level retried by the failure manager, and a trace log written
 * during setup and read back by LevelTraceLogReader.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Valrarel;
using Valrarel.Events;
using Valrarel.Handle;
using Valrarel.Messaging;
using Valrarel.Pool;
using Priterix.Boot;
using Priterix.Castle;
using Priterix.GameManager;
using Priterix.LevelGeneration;
using Priterix.Morta;
using Priterix.Utilities;
using Xunit;

namespace Priterix.Tests
{
	public class LevelGenerationTests
	{
		const string kCommit = "0123456789abcdef0123456789abcdef01234567";

		static string TempDirectory()
		{
			// The "N" format gives 32 hex digits with no hyphens, so each call makes a fresh
			// directory. The trace test deletes it recursively once the scene has quit.
			string directory = Path.Combine(Path.GetTempPath(), "priterix-trace-" + System.Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(directory);
			return directory;
		}

		static LevelTraceLogReader Reader(string file)
		{
			GameObject holder = new GameObject("Trace reader");
			// Unity holds back Awake and OnEnable for components on an inactive object, so the
			// reader only wakes once its file name and delay are filled in and the holder is
			// switched on.
			holder.SetActive(false);
			LevelTraceLogReader reader = holder.AddComponent<LevelTraceLogReader>();
			Engine.Fill(reader, "log_file_name_", file);
			Engine.Fill(reader, "delay_", 0.1f);
			holder.SetActive(true);
			return reader;
		}

		static GameObject Prefab<T>(string name) where T : Component
		{
			GameObject holder = new GameObject(name + " (prefab)");
			// The prefab is a child of an inactive holder, so it stays inactive in the hierarchy
			// and the components added to it don't wake while the test fills their fields.
			holder.SetActive(false);
			GameObject prefab = new GameObject(name);
			prefab.transform.SetParent(holder.transform);
			prefab.AddComponent<T>();
			return prefab;
		}

		static T Handle<T>(GameObject prefab) where T : PrefabHandle
		{
			T handle = ScriptableObject.CreateInstance<T>();
			handle.Initialize(prefab, false);
			handle.AssetCreated();
			return handle;
		}

		// A chunk prefab as the level editor saves it: 5x5 tiles, walls round the ground, a one-tile door of its own pack in
		// the middle of each given side, for the main path or for side paths.
		static ChunkAsset ChunkPrefab(params DirectionEnum[] main_path_doors)
		{
			return ChunkPrefab(main_path_doors, new DirectionEnum[0]);
		}

		static ChunkAsset ChunkPrefab(DirectionEnum[] main_path_doors, DirectionEnum[] side_path_doors)
		{
			// The side door pack count equals the number of side-path doors, and those doors take
			// the last pack indices below.
			Chunk chunk = Engine.Fill(Prefab<Chunk>("Chunk").GetComponent<Chunk>(), "side_door_packs_count_", side_path_doors.Length);
			for (int i = 0; i < 25; ++i)
			{
				Tile tile = new GameObject("Tile").AddComponent<Tile>();
				tile.gameObject.AddComponent<SpriteRenderer>();
				tile.transform.SetParent(chunk.transform);
				// Tile i sits at (i / 5, i % 5), filling the 5x5 grid column by column; for
				// example i = 7 lies at (1, 2).
				tile.pLocalLocation = new Vector2(i / 5, i % 5);
				// A tile is wall when either coordinate is 0 or 4, so the border ring is wall and
				// the inner 3x3 is ground: (1, 2) is ground and (4, 1) is wall.
				Engine.Fill(tile, "tile_physic_enum_", i / 5 % 4 == 0 || i % 5 % 4 == 0 ? TilePhysicEnum.Wall : TilePhysicEnum.Ground);
				chunk.pTiles.Add(tile);
			}
			List<DirectionEnum> directions = new List<DirectionEnum>(main_path_doors);
			directions.AddRange(side_path_doors);
			foreach (DirectionEnum direction in directions)
			{
				Door door = new GameObject("Door").AddComponent<Door>();
				door.transform.SetParent(chunk.transform);
				// The pack index is the door count before this door is added, so doors take packs
				// 0, 1, 2, ... in order.
				Engine.Fill(Engine.Fill(door, "direction_", direction), "pack_index_", chunk.pDoorsData.Count);
				// Main-path directions come first in the list, so exactly the first
				// main_path_doors.Length doors are MainPath. With Left, Right, Down plus Up, the
				// Up door gets pack 3 and SidePath.
				Engine.Fill(door, "applicable_path_type_", chunk.pDoorsData.Count < main_path_doors.Length ? PathTypeEnum.MainPath : PathTypeEnum.SidePath);
				// The door's single tile is two steps from the centre (2, 2) along the direction's
				// vector; a unit vector such as (0, 1) gives (2, 4) on the border row.
				door.SetDoorTiles(new List<Tile> { chunk.pTiles.FindTile(new Vector2(2f, 2f) + direction.GetVector() * 2f) });
				chunk.pDoorsData.Add(door);
			}
			return Handle<ChunkAsset>(chunk.gameObject);
		}

		// A room generator asset: its prefab's structure generator lays rooms out of the given chunks in the Cave.
		static RoomGeneratorAsset Generator(string name, params ChunkAsset[] chunks)
		{
			GameObject generator = Prefab<RoomGenerator>(name);
			RoomStructureGenerator structure_generator = generator.AddComponent<RoomStructureGenerator>();
			// The chunks are offered only for the Cave.
			Engine.Fill(structure_generator, "supporting_chunks_", new List<ChapterChunks> { new ChapterChunks(new List<MortaPlacesEnum> { MortaPlacesEnum.Cave }, new List<ChunkAsset>(chunks)) });
			structure_generator.pTileContainerPrefabHandleAsset = Handle<PrefabHandle>(Prefab<RoomComponent>("Room"));
			RoomGeneratorAsset generator_asset = RoomGeneratorAsset.CreateAsset(generator, name);
			generator_asset.AssetCreated();
			return generator_asset;
		}

		// A procedural level's scene: the managers the generation reaches, the scene setuper that steps it and the level
		// designer, whose rooms come from the default generator unless the room collection places others.
		static LevelSceneSetuperComponent ProceduralLevel(int main_path_length, RoomGeneratorAsset default_generator)
		{
			GameObject managers = new GameObject("Managers");
			managers.AddComponent<Hermes>();
			managers.AddComponent<LightPrefabManager>();
			managers.AddComponent<ListPoolComponent>();
			GameManagerComponent game = managers.AddComponent<GameManagerComponent>();
			game.enabled = false;
			Engine.Fill(game, "git_handle_", Engine.Fill(ScriptableObject.CreateInstance<GitHandleAsset>(), "current_commit_hash_", kCommit));
			Engine.Fill(managers.AddComponent<CargoComponent>(), "matrix_prefab_handle_", Handle<PrefabHandle>(Prefab<Matrix>("Matrix")));
			RoomCollectionAsset rooms = ScriptableObject.CreateInstance<RoomCollectionAsset>();
			rooms.pDefaultTileContainerGenerator = default_generator;

			GameObject level = new GameObject("Level");
			LevelSceneSetuperComponent setuper = Engine.Fill(level.AddComponent<LevelSceneSetuperComponent>(), "delay_", 0.001f);
			LevelDesignParameters parameters = level.AddComponent<LevelDesigner>().pLevelDesignParameters;
			Engine.Fill(Engine.Fill(parameters, "mode_", LevelDesignModeEnum.Procedural), "floor_data_", ScriptableObject.CreateInstance<FloorDataAsset>());
			// Equal bounds fix the door width at 1 and the main path at exactly main_path_length
			// rooms.
			parameters.pProceduralParameters.pDoorsWidthRange = new RangeValue(1f, 1f);
			parameters.pProceduralParameters.pStructure.pMainPathLengthRange = new RangeValue(main_path_length, main_path_length);
			Engine.Fill(parameters.pProceduralParameters.pStructure, "rooms_", rooms);
			// One frame lets the new components start before the test uses them.
			Engine.Frames(1);
			return setuper;
		}

		static LevelStructureParameters Structure(LevelSceneSetuperComponent setuper)
		{
			return setuper.GetComponent<LevelDesigner>().pLevelDesignParameters.pProceduralParameters.pStructure;
		}

		// Asks the level designer for the level as the scene setuper does; true once the matrix is generated.
		static bool Generate(LevelSceneSetuperComponent setuper, int max_frames)
		{
			bool generated = false;
			// The third event value is the completion callback, and the first two are passed as
			// null. Generated only turns true when that callback is invoked.
			setuper.StartSetupingLevel_EventHandler(setuper, new object[] { null, null, (SceneSetupDelegate)(() => generated = true) });
			// With max_frames 0 no frame runs, so the result is true only if the callback fires
			// inside the handler call itself.
			for (int i = 0; i < max_frames && !generated; ++i)
			{
				Engine.Frames(1);
			}
			return generated;
		}

		// The Cave's level as the start program's scene makes it: its main path of rooms laid out door to door on the tile
		// map, the start room (where the father stands) first and the exit room (with the finish door) last, as their
		// placements name them.
		[Fact]
		public void CaveLevelLaysItsRoomsOutDoorToDoorFromStartToExit()
		{
			BootScene scene = Engine.StartInCave();
			try
			{
				Matrix matrix = Matrix.sSinglton;
				int count = matrix.pRooms.Count;
				Assert.InRange(count, 3, 4);
				// The room count must agree with the container count in the generated structure.
				Assert.Equal(count, matrix.pStructure.pTileContainersCount);
				foreach (RoomComponent room in matrix.pRooms)
				{
					Assert.Equal(81, room.GetTiles().Count);
					foreach (Tile tile in room.GetTiles())
					{
						// Every room tile must be the very object stored at its location in the
						// matrix tile map.
						Assert.Same(tile, matrix.pTileMap[(int)tile.pLocation.x][(int)tile.pLocation.y]);
					}
				}
				// Each room from id 1 on is checked against the room before it along the main
				// path.
				for (int id = 1; id < count; ++id)
				{
					Door exit = matrix.FindTileContainerByID(id).pEntranceOuterDoor;
					Door entrance = matrix.FindTileContainerByID(id).pEntranceInnerDoor;
					Assert.Contains(exit, matrix.FindTileContainerByID(id - 1).pDoors);
					// The two doors face each other.
					Assert.Equal(exit.pDirection.ReverseDirection(), entrance.pDirection);
					// The entrance tile lies one step past the exit tile along the exit's
					// direction, so the two door tiles touch.
					Assert.Equal(exit.pTiles[0].pLocation + exit.pDirection.GetVector(), entrance.pTiles[0].pLocation);
					Assert.Equal(TilePhysicEnum.Ground, exit.pTiles[0].pTilePhysicEnum);
					Assert.Equal(TilePhysicEnum.Ground, entrance.pTiles[0].pTilePhysicEnum);
				}
				RoomComponent start = matrix.FindTileContainerByID(0);
				Assert.Contains("Cave start", start.name);
				// The start room must contain the first player's position.
				Assert.Same(start, matrix.FindTileContainerByPosition(GameManagerComponent.sSingleton.GetPlayers()[0].transform.position));
				Assert.Contains("Cave exit", matrix.FindTileContainerByID(count - 1).name);
				Assert.Same(matrix.FindTileContainerByID(count - 1), matrix.FindTileContainerByPosition(Object.FindObjectOfType<Priterix.LevelGeneration.KeyMaker.FinishDoorComponent>().transform.position));
			}
			finally
			{
				Engine.Quit(scene);
			}
		}

		[Fact]
		public void BranchRoomEntersThroughTheSidePathDoorOfItsSourceRoom()
		{
			Engine.NewScene();
			ChunkAsset chunk = ChunkPrefab(new[] { DirectionEnum.Left, DirectionEnum.Right, DirectionEnum.Down }, new[] { DirectionEnum.Up });
			LevelSceneSetuperComponent setuper = ProceduralLevel(2, Generator("Room", chunk));
			// The branch is added after the scene is set up but before generation is asked for.
			Structure(setuper).pBranches.Add(new BranchParameters(-1, new RangeValue(0f, 0f), new RangeValue(1f, 1f)));

			Assert.True(Generate(setuper, 100));
			Matrix matrix = Matrix.sSinglton;
			Assert.Equal(3, matrix.pRooms.Count);
			// The main path takes ids 0 and 1, so id 2 is the branch room.
			Assert.Equal(PathTypeEnum.SidePath, matrix.pStructure.GetTileContainerPathType(2));
			RoomComponent source = matrix.FindTileContainerByID(0);
			Door main_path_exit = matrix.FindTileContainerByID(1).pEntranceOuterDoor;
			Door side_path_exit = matrix.FindTileContainerByID(2).pEntranceOuterDoor;
			Assert.Contains(main_path_exit, source.pDoors);
			Assert.Contains(side_path_exit, source.pDoors);
			Assert.False(main_path_exit.CheckPathType(PathTypeEnum.SidePath));
			Assert.Equal(DirectionEnum.Up, side_path_exit.pDirection);
			// The branch room enters through its Down door, the reverse of the source room's Up
			// side door.
			Assert.Equal(DirectionEnum.Down, matrix.FindTileContainerByID(2).pEntranceInnerDoor.pDirection);
		}

		[Fact]
		public void RoomThatNoChunkDoorCanReachFailsTheLevelAndTheFailureManagerRetriesWithLongerMainPaths()
		{
			Engine.NewScene();
			// The only chunk has a single Right door. Joined rooms need facing doors, so a second
			// room has no door to enter by.
			LevelSceneSetuperComponent setuper = ProceduralLevel(2, Generator("Room", ChunkPrefab(DirectionEnum.Right)));
			MatrixGenerationFailureManager failure_manager = setuper.gameObject.AddComponent<MatrixGenerationFailureManager>();
			// The designer's failure event points at the manager as the scene holds it: a typed handler, fed the event's three values.
			ValrarelEventTarget on_failed = Engine.Fill(new ValrarelEventTarget(failure_manager, "MatrixGenerationFailed"), "version_", 1);
			BootScene.Get<ValrarelEvent>(setuper.GetComponent<LevelDesigner>(), "on_failed_").AddTarget(Engine.Fill(on_failed, "target_parameter_indices_", new List<int> { 0, 1, 2 }));

			// No frames are run, so the designer must report failure without the completion
			// callback ever firing.
			Assert.False(Generate(setuper, 0));
			Matrix first = Matrix.sSinglton;
			Assert.Equal(2, first.pStructure.pTileContainersCount);
			Engine.Frames(60);
			// Unity's overloaded == treats a destroyed object as null even while the reference is
			// kept, which Assert.Null would not see.
			Assert.True(first == null);
			// After the failure the manager's new attempt plans four containers, and at that point
			// no rooms exist yet.
			Assert.Equal(4, Matrix.sSinglton.pStructure.pTileContainersCount);
			Assert.Empty(Matrix.sSinglton.pRooms);
		}

		// With the start program's trace option, the Cave's level scene records the trace of its setup, and the trace
		// reader reads it back step by step: the build's commit, the level's structure, and each room created.
		[Fact]
		public void CaveLevelsTraceRecordedWhileItIsSetUpIsReadBackStepByStep()
		{
			string directory = TempDirectory();
			BootScene scene = Engine.StartAtMorning();
			try
			{
				// The trace directory is set before the level loads, so the Cave's setup writes
				// its log there.
				scene.pTraceDirectory = directory;
				GameFlowInterface.Scenes.Home.GoToMorta(Priterix.Player.PlayerCharacterEnum.FATHER, MortaPlacesEnum.Cave);
				Engine.Frames(120);
				int rooms = Matrix.sSinglton.pRooms.Count;
				// The log may sit in a subdirectory, so the search covers all of them and exactly
				// one file must be found.
				string[] logs = Directory.GetFiles(directory, "matrix.log", SearchOption.AllDirectories);
				Assert.Single(logs);

				LevelTraceLogReader reader = Reader(logs[0]);
				List<LevelTraceEventEnum> read = new List<LevelTraceEventEnum>();
				// Each time the reader's state is invalidated, the event of its last done step is
				// recorded in order.
				reader.RegisterStateInvalidateCallback(() => read.Add(reader.GetTraceState().pLastDoneEvent.pEvent));
				Engine.Frames(1);
				// After one frame the header is read: the commit hash recorded in the log and the
				// structure's container count.
				Assert.Equal(new string('0', 40), reader.GetCommitHash());
				Assert.Equal(rooms, reader.GetMatrixStructure().pTileContainersCount);

				// These frames let the reader play back the remaining steps at its 0.1 delay.
				Engine.Frames(60, 0.02f);
				Assert.Equal(LevelTraceEventEnum.Started, read[0]);
				// Exactly one RoomCreated step is expected per room in the level.
				Assert.Equal(rooms, read.FindAll(step => step == LevelTraceEventEnum.RoomCreated).Count);
				Assert.Equal(LevelTraceEventEnum.Success, read[read.Count - 1]);
				// After the last step the reader has turned itself off.
				Assert.False(reader.enabled);
				reader.gameObject.SetActive(false);
			}
			finally
			{
				Engine.Quit(scene);
				Directory.Delete(directory, true);
			}
		}

		[Fact]
		public void TraceReaderWithoutItsLogFileTurnsItselfOff()
		{
			Engine.NewScene();
			// A fresh GUID name ensures the log file does not exist.
			LevelTraceLogReader reader = Reader(Path.Combine(Path.GetTempPath(), System.Guid.NewGuid().ToString("N") + ".log"));
			Engine.Frames(2);

			Assert.False(reader.enabled);
			Assert.Null(reader.GetCommitHash());
		}

		[Fact]
		public void TraceEventNamesTheChunkThatFailedOnlyForChunkFailures()
		{
			LevelTraceEvent no_door = new LevelTraceEvent();
			no_door.SetEvent_TCFail_NoAppropriateTargetDoor(4, 2, "room", "door", "chunk-a");
			// A door failure keeps the GUID of the chunk it had selected.
			Assert.Equal("chunk-a", no_door.GetFailedSelectedChunkGUID());

			LevelTraceEvent no_area = new LevelTraceEvent();
			no_area.SetEvent_TCFail_AreaNotAvailable(5, 2, "room", "door", "chunk-b", "target-door", new Rect(0f, 0f, 4f, 4f));
			Assert.Equal("chunk-b", no_area.GetFailedSelectedChunkGUID());
			// An area failure also keeps the rectangle that was not available.
			Assert.Equal(new Rect(0f, 0f, 4f, 4f), no_area.pArea);

			LevelTraceEvent no_chunk = new LevelTraceEvent();
			no_chunk.SetEvent_TCFail_NoTargetChunk1(6, 2, "room", 2, 3);
			// When no target chunk was found there is no chunk GUID, so the event gives an empty
			// string.
			Assert.Equal(string.Empty, no_chunk.GetFailedSelectedChunkGUID());
			Assert.Equal(Valrarel.Utilities.LogTypeEnum.Log, no_chunk.pEvent.GetLogTypeEnum());
			// This failure logs as a plain Log, while the total failure event maps to Error.
			Assert.Equal(Valrarel.Utilities.LogTypeEnum.Error, LevelTraceEventEnum.Failure_Total.GetLogTypeEnum());
		}
	}
}
