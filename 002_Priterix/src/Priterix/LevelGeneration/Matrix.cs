/*
 * Builds and owns one level's map of rooms. CreateMatrix takes a pooled instance, makes it the
 * static singleton and starts a coroutine that either places rooms procedurally or adopts
 * RoomComponents already in the scene. In procedural mode an iterator walks the structure's
 * creation plan and creates one tile container proxy per step. It rolls back to a source container
 * after repeated failures and yields a trace state after every attempt, so the trace handle can
 * pace it. Both modes then build the Tile grid from the rooms, run the pass-data generators in
 * dependency order and run the loaders that are due, leaving loaders tied to a later load time for
 * the first Update. Lookup methods query the finished rooms, and a Hermes message box named
 * "Matrix" lets callers run a callback against the instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Valrarel;
using Valrarel.Data;
using Valrarel.Messaging;
using Valrarel.Pool;
using Valrarel.Utilities;
using UnityEngine;
using Priterix.Utilities;

using Random = UnityEngine.Random;

namespace Priterix.LevelGeneration
{
	/// <summary>
	/// Implements IHermesMessageReciever so Hermes can route messages sent to the "Matrix" box into
	/// HermesMessageRecieved.
	/// </summary>
	public class Matrix : MonoBehaviour, IHermesMessageReciever
	{
		/// <summary>
		/// Raised by Unloading only when its raise_on_unloading argument is true.
		/// </summary>
		public event Action OnUnloading;


		/// <summary>
		/// Set in CreateMatrix before initialization starts and cleared in Unloading; it refers
		/// only to the most recently created matrix.
		/// </summary>
		public static Matrix sSinglton { get; private set; }

		/// <summary>
		/// Null in predesigned mode, where no structure is created.
		/// </summary>
		public MatrixStructure pStructure
		{
			get
			{
				return structure_;
			}
		}

		public LevelDesignParameters pLevelDesignParameters { get; private set; }

		public FloorDataAsset pFloorData
		{
			get
			{
				return pLevelDesignParameters.pFloorData;
			}
		}

		public List<RoomComponent> pRooms
		{
			get
			{
				return rooms_;
			}
		}

		public StringKeyDataCollection pPublicDataBase
		{
			get
			{
				return public_database_;
			}
		}

		/// <summary>
		/// Indexed [x][y], with the first dimension as the width. CreateTileMap assigns it once,
		/// after every room has been added to rooms_.
		/// </summary>
		public Tile[][] pTileMap
		{
			get
			{
				return tile_map_;
			}
		}


		public GameObject pMiscTilesContainerGameObject
		{
			get
			{
				// Created on first access. The nested read of the property two lines down returns
				// the field that was just assigned, so the new object ends up parented under the
				// matrix.
				if (misc_tile_container_gameobject_ == null)
				{
					misc_tile_container_gameobject_ = new GameObject("Misc Tiles");

					Transform parent = this.transform;
					this.pMiscTilesContainerGameObject.transform.parent = parent;
				}

				return misc_tile_container_gameobject_;
			}
		}

		public MatrixPassDataCollection pMatrixPassDataCollection
		{
			get
			{
				return matrix_pass_data_collection_;
			}
		}

		public int pMapWidth
		{
			get
			{
				return tile_map_.Length;
			}
		}

		public int pMapHeight
		{
			get
			{
				// Reads the length of column 0; CreateTileMap gives every column the same height.
				return tile_map_[0].Length;
			}
		}

		[SerializeField] private MatrixStructure structure_;
		[SerializeField] private LevelTraceHandle trace_parameters_;
		[SerializeField] private List<RoomComponent> rooms_ = new List<RoomComponent>();
		[SerializeField] private StringKeyDataCollection public_database_;

		private Tile[][] tile_map_;
		private GameObject misc_tile_container_gameobject_;

		/// <summary>
		/// Loaders not yet run. It is null before data generation and again once every loader has
		/// finished, which makes later LoadDatas calls return at once.
		/// </summary>
		private List<MatrixPassDataLoaderBase> waiting_loaders_;

		/// <summary>
		/// Proxies built by the procedural search. It stays null in predesigned mode and is cleared
		/// after all loaders finish, so generators and loaders only see it during initialization.
		/// </summary>
		private TileContainersProxyCollection tile_containers_proxy_collection_;

		[SerializeField] private MatrixPassDataCollection matrix_pass_data_collection_;
		/// <summary>
		/// Set when initialization finishes; Update consumes it once to run the loaders due at
		/// FirstUpdate.
		/// </summary>
		private bool is_first_update_after_initialization_;
		/// <summary>
		/// Set by CancelGeneration and checked by the procedural iterator and coroutine between
		/// steps.
		/// </summary>
		private bool is_generation_canceled_;

		/// <summary>
		/// Kept so FindDataGenerators and FindDataLoaders can search them later.
		/// </summary>
		private MatrixPassDataGeneratorBase[] data_generators_;
		private MatrixPassDataLoaderBase[] data_loaders_;


		/// <summary>
		/// The singleton is set before InitializeMatrix because Unity runs a started coroutine
		/// synchronously up to its first yield. The predesigned coroutine has no yield before its
		/// end, so that whole path completes inside this call with sSinglton already set. The
		/// message box is registered only afterwards.
		/// </summary>
		public static Matrix CreateMatrix(LevelDesignParameters level_design_parameters, LevelTraceHandle trace_parameters, List<Player.PlayerDescription> players_description, MatrixPassDataGeneratorBase[] matrix_pass_data_generators, MatrixPassDataLoaderBase[] matrix_pass_data_loaders)
		{
			GameObject matrix_go = Priterix.Castle.CargoComponent.sSingleton.pMatrixPrefabHandle.AcquireInstance("Matrix total container", false);

			Matrix matrix = matrix_go.GetComponent<Matrix>();

			sSinglton = matrix;

			matrix.InitializeMatrix(level_design_parameters, trace_parameters, players_description, matrix_pass_data_generators, matrix_pass_data_loaders);

			Hermes.sSingleton.RegisterMessageBox("Matrix", matrix);

			return matrix;
		}


		/// <summary>
		/// Records one failure for the plan step at counter. Once that step has failed more than
		/// error_threshold times, or force_backtrack is set, it walks counter back and removes each
		/// created proxy until it has removed the failing step's source container. It then counts a
		/// failure against that earlier step, which may cascade further. Example: counter 4 with
		/// plan[2] as source removes plan[3] and plan[2], leaves counter at 2 and increments
		/// failure_counters_stack[2]. Returns false only when the step to back away from has no
		/// source.
		/// </summary>
		private static bool HandleAnotherFailure(MatrixStructure structure, int[] plan, LevelGeneration.TileContainersProxyCollection tile_containers_proxy_collection, List<int> failure_counters_stack, ref int counter, int error_threshold, bool force_backtrack)
		{
			failure_counters_stack[counter] += 1;
			if (failure_counters_stack[counter] > error_threshold || force_backtrack)
			{
				int selected_tile_container_id = plan[counter];
				PathTypeEnum tile_container_path_type_enum;
				int previous_tile_container_id = structure.GetTileContainerSourceID(selected_tile_container_id, out tile_container_path_type_enum);

				// The root container has no source id (-1), so there is no earlier step to retry.
				if (previous_tile_container_id == -1)
				{
					LogUtility.Log("Architect", "Failed! :D", LogTypeEnum.Error);
					return false;
				}

				while (counter - 1 >= 0)
				{
					counter -= 1;
					int rollback_tile_container_id = plan[counter];

					// Index 0 is the root, which was created without a connection to a previous
					// container, so it is only removed.
					if (counter >= 1)
					{
						tile_containers_proxy_collection.DisconnectTileContainer(rollback_tile_container_id);
					}
					tile_containers_proxy_collection.Remove(rollback_tile_container_id);

					if (rollback_tile_container_id == previous_tile_container_id)
					{
						break;
					}
				}

				// force_backtrack is not passed on, so the earlier step only backtracks further
				// once its own count passes the threshold.
				return HandleAnotherFailure(structure, plan, tile_containers_proxy_collection, failure_counters_stack, ref counter, error_threshold, false);
			}

			return true;
		}

		/// <summary>
		/// Builds the proxy for one plan step. For a non-root container it narrows candidates in
		/// order: chunks that support the required side-door count, then the source-door directions
		/// those chunks can meet, then usable exit doors on the previous container. An empty result
		/// at any stage records the reason in last_event and sets force_backtrack, so the caller
		/// rolls back at once instead of counting toward the threshold. A null returned by the
		/// structure generator itself comes back with force_backtrack false and only counts as an
		/// ordinary failure.
		/// </summary>
		private static TileContainerProxy CreateTileContainer(TileContainersProxyCollection tile_containers_proxy_collection, ref List<Door> doors, MatrixStructure structure, List<RoomGeneratorAsset> tile_container_generators, LevelDesignParameters level_design_parameters, List<int> tile_containers_rotation, int counter, TileContainerProxy previous_tile_container, int tile_container_id, PathTypeEnum path_type_enum, ref LevelTraceEvent last_event, out bool force_backtrack)
		{
			TileContainerGeneratorCapsule tile_container_capsule = structure.GetTileContainerGeneratorCapsule(tile_container_id);
			RoomGeneratorAsset tile_container_generator = Architect.GetTileContainerGenerator(tile_container_generators, tile_container_capsule.pTileContainerGeneratorAssetGUID);
			RoomStructureGenerator tile_container_structure_generator = tile_container_generator.GetStructureGenerator();

			int first_source_door_division_id;
			int source_door_count;
			structure.GetTileContainerAddress(tile_container_id, out first_source_door_division_id, out source_door_count);

			TileContainerProxy tile_container_proxy = null;
			if (previous_tile_container != null)
			{
				// Number of side doors this container must offer; it is passed both to chunk
				// selection and to proxy creation.
				int require_side_door_count = structure.GetConnectedSideDoors(tile_container_id);

				List<ChunkAsset> chunks = tile_container_structure_generator.GetSupportedChunks(level_design_parameters, require_side_door_count, null);

				if (chunks.Count == 0)
				{
					last_event.SetEvent_TCFail_NoTargetChunk1(counter, tile_container_id, tile_container_generator.pGUID, require_side_door_count, (int)level_design_parameters.pProceduralParameters.pDoorsWidthRange.pSingleValue);
					force_backtrack = true;
					return null;
				}

				List<DirectionEnum> source_door_directions = GetSupportedSourceDoorDirections(chunks);

				if (source_door_directions.Count == 0)
				{
					last_event.SetEvent_TCFail_NoRequiredSourceDoorDirection(counter, tile_container_id, tile_container_generator.pGUID, chunks);
					force_backtrack = true;
					return null;
				}

				List<Pair<DoorProxy, DoorUsabilityState>> available_doors = tile_containers_proxy_collection.GetAvailableDoors(previous_tile_container, doors, source_door_directions, DoorTypeEnum.Exit, path_type_enum);

				List<DoorProxy> ok_doors = DoorUsabilityStateExtensions.GetOkDoors(available_doors);

				if (ok_doors.Count == 0)
				{
					last_event.SetEvent_TCFail_NoSourceDoor(counter, tile_container_id, tile_container_generator.pGUID, available_doors);
					force_backtrack = true;
					return null;
				}

				// Picks uniformly among the usable doors with UnityEngine.Random, so results
				// follow Unity's random state.
				DoorProxy selected_source_door_proxy = ok_doors[Random.Range(0, ok_doors.Count)];

				tile_container_proxy = tile_container_structure_generator.CreateTileContainerProxy(tile_container_capsule, tile_containers_proxy_collection, ref doors, tile_container_generators, previous_tile_container, selected_source_door_proxy, level_design_parameters, counter, tile_container_id, path_type_enum, require_side_door_count, ref last_event);

				// Returns the chunk list to the pool once the proxy has been created from it.
				chunks.ReleaseToPool();
			}
			else
			{
				tile_container_proxy = tile_container_structure_generator.CreateTileContainerProxy(tile_container_capsule, tile_containers_proxy_collection, ref doors, level_design_parameters, counter, tile_container_id, path_type_enum, ref last_event);
			}

			// Applies only when the container's address reports more than one source door. Its
			// rotation is the previous step's rotation plus the number of 90-degree turns between
			// the two entrance outer doors, e.g. 1 plus 2 gives 3.
			if (tile_container_proxy != null && source_door_count > 1)
			{
				Door previous_entrance_door = Architect.GetEntranceOuterDoor(doors, tile_containers_proxy_collection, previous_tile_container);
				Door current_entrance_door = Architect.GetEntranceOuterDoor(doors, tile_containers_proxy_collection, tile_container_proxy);

				tile_containers_rotation[counter] = tile_containers_rotation[counter - 1] + previous_entrance_door.pDirection.Get90DegreeRotationCount(current_entrance_door.pDirection);
			}

			force_backtrack = false;
			return tile_container_proxy;
		}

		/// <summary>
		/// Collects, without duplicates, the reverse of each main-path door direction across all
		/// chunks. A door facing one way contributes the opposite direction. The result is what
		/// GetAvailableDoors matches against the previous container's exit doors.
		/// </summary>
		private static List<DirectionEnum> GetSupportedSourceDoorDirections(List<ChunkAsset> chunks)
		{
			LevelGeneration.PathTypeEnum path_type_enum = LevelGeneration.PathTypeEnum.MainPath;

			List<DirectionEnum> result = new List<DirectionEnum>();

			for (int i = 0; i < chunks.Count; i++)
			{
				List<LevelGeneration.Door> doors_data = chunks[i].GetChunk().pDoorsData;
				for (int j = 0; j < doors_data.Count; j++)
				{
					LevelGeneration.Door door = doors_data[j];
					DirectionEnum direction = door.pDirection.ReverseDirection();

					if (door.CheckPathType(path_type_enum))
					{
						if (!result.Contains(direction))
						{
							result.Add(direction);
						}
					}
				}
			}

			return result;
		}


		/// <summary>
		/// Calls each generator's MatrixGenerationStarted hook before either mode begins, then
		/// hands off to the coroutine for the level's mode.
		/// </summary>
		private void InitializeMatrix(LevelDesignParameters level_design_parameters, LevelTraceHandle trace_parameters, List<Player.PlayerDescription> players_description, MatrixPassDataGeneratorBase[] matrix_pass_data_generators, MatrixPassDataLoaderBase[] matrix_pass_data_loaders)
		{
			pLevelDesignParameters = level_design_parameters;
			trace_parameters_ = trace_parameters;

			data_generators_ = matrix_pass_data_generators;
			data_loaders_ = matrix_pass_data_loaders;

			RaiseGenerationStarted(data_generators_);

			if (level_design_parameters.pMode == LevelDesignModeEnum.Procedural)
			{
				StartCoroutine(InitializeProceduralMatrixCoroutin(trace_parameters, matrix_pass_data_generators, matrix_pass_data_loaders));
			}
			else
			{
				StartCoroutine(InitializePredesignedMatrixCoroutin(trace_parameters, matrix_pass_data_generators, matrix_pass_data_loaders));
			}
		}
		/// <summary>
		/// Drives the proxy iterator one trace step at a time. After each step it keeps the current
		/// collection and reports the step to the trace handle. It yields a frame only while the
		/// handle is not ready, so a handle that is always ready lets the whole search finish
		/// without a frame passing.
		/// </summary>
		private IEnumerator InitializeProceduralMatrixCoroutin(LevelTraceHandle trace_handle, MatrixPassDataGeneratorBase[] matrix_pass_data_generators, MatrixPassDataLoaderBase[] matrix_pass_data_loaders)
		{
			List<RoomGeneratorAsset> tile_container_generators;
			structure_ = MatrixStructure.CreateMatrixStructure(pLevelDesignParameters.pFloorData.pPlace, pLevelDesignParameters.pProceduralParameters.pStructure, out tile_container_generators);
			pLevelDesignParameters.RaiseOnMatrixStructureCreatedEvent(structure_);

			trace_handle.StructureCreated(structure_);

			// Reset before the search; each step replaces it with the iterator's current
			// collection.
			tile_containers_proxy_collection_ = null;
			IEnumerable<LevelTraceState> proxy_creation_steps = CreateProceduralProxy(structure_, tile_container_generators, pLevelDesignParameters);
			foreach (LevelTraceState step in proxy_creation_steps)
			{
				tile_containers_proxy_collection_ = step.pProxyCollection;
				trace_handle.OneStepDone(step);

				while (!trace_handle.GetIsReadyForNextStep())
				{
					yield return null;
				}
			}

			// When generation is canceled, none of the rooms, data or events below are produced
			// and the coroutine simply ends.
			if (!is_generation_canceled_)
			{
				pLevelDesignParameters.RaiseOnMatrixStructureProxyCreatedEvent(tile_containers_proxy_collection_);

				// Order matters here. Rooms and the tile map exist before generators run,
				// generators build the collection the loaders read, and loaders run before data
				// expiring at TileContainersDataLoadDone and MatrixCreationDone are checked.
				LoadProceduralProxies(tile_container_generators);

				pLevelDesignParameters.RaiseOnMatrixRoomsCreated();

				matrix_pass_data_collection_ = GenerateDatas(matrix_pass_data_generators);
				pLevelDesignParameters.RaiseOnMatrixPassDataCollectionGenerated(matrix_pass_data_collection_);

				// Copied into a list so LoadDatas can remove loaders as they finish without
				// touching the caller's array.
				waiting_loaders_ = ListUtility.ToList(matrix_pass_data_loaders);

				// Runs only the loaders due at Immediate; any that need a later time stay in
				// waiting_loaders_ for Update.
				LoadDatas(MatrixPassDataLoadTimeEnum.Immediate);

				CheckTileContainersExpiredDatas(TileContainerDataExpirationTimeEnum.TileContainersDataLoadDone);
				CheckTileContainersExpiredDatas(TileContainerDataExpirationTimeEnum.MatrixCreationDone);

				pLevelDesignParameters.RaiseOnMatrixGenerated();

				// Forces a full collection once generation work is finished, before the first
				// Update pass.
				GC.Collect();
				is_first_update_after_initialization_ = true;
			}

			yield break;
		}

		/// <summary>
		/// Yields the same LevelTraceState instance after the start, after every creation attempt
		/// and on success. counter is the index into plan of the step being built.
		/// failure_counters_stack holds one failure count per step, and tile_containers_rotation
		/// holds one rotation per step.
		/// </summary>
		private IEnumerable<LevelTraceState> CreateProceduralProxy(MatrixStructure structure, List<RoomGeneratorAsset> tile_container_generators, LevelDesignParameters level_design_parameters)
		{
			TileContainersProxyCollection tile_containers_proxy_collection = new TileContainersProxyCollection(level_design_parameters.pProceduralParameters.pCarveEffect.carve_effect_depth_);

			List<Door> doors = new List<Door>();

			List<int> failure_counters_stack = new List<int>(structure.pTileContainersCount);
			for (int i = 0; i < structure.pTileContainersCount; i++)
			{
				failure_counters_stack.Add(0);
			}
			List<int> tile_containers_rotation = new List<int>();
			for (int i = 0; i < structure.pTileContainersCount; i++)
			{
				tile_containers_rotation.Add(0);
			}
			int[] plan = structure.GetTileContainerCreationPlan(level_design_parameters, tile_container_generators);
			// A step is abandoned on its sixth ordinary failure, when its count first exceeds 5.
			const int error_threshold = 5;
			int counter = 0;
			int counter_max = 0;

			LevelTraceEvent last_event = new LevelTraceEvent();
			LevelTraceState level_trace_state = new LevelTraceState(tile_containers_proxy_collection, last_event);

			last_event.SetEvent_Started();
			// first event
			yield return level_trace_state;

			do
			{
				int selected_tile_container_id = plan[counter];
				PathTypeEnum tile_container_path_type_enum;
				int previous_tile_container_id = structure.GetTileContainerSourceID(selected_tile_container_id, out tile_container_path_type_enum);

				TileContainerProxy previous_tile_container = tile_containers_proxy_collection.GetTileContainerProxy(previous_tile_container_id);

				bool force_backtrack;

				TileContainerProxy tile_container_proxy = CreateTileContainer(tile_containers_proxy_collection, ref doors, structure, tile_container_generators, level_design_parameters, tile_containers_rotation, counter, previous_tile_container, selected_tile_container_id, tile_container_path_type_enum, ref last_event, out force_backtrack);

				// event
				yield return level_trace_state;

				// A failed attempt is either retried or rolled back. When rollback has nowhere to
				// go, OnFailed is raised and the search restarts from the first plan step with
				// that step's count reset.
				if (tile_container_proxy == null)
				{
					if (!HandleAnotherFailure(structure, plan, tile_containers_proxy_collection, failure_counters_stack, ref counter, error_threshold, force_backtrack))
					{
						level_design_parameters.RaiseOnFailed(level_design_parameters, trace_parameters_);
						counter = 0;
						failure_counters_stack[0] = 0;
					}
				}
				else
				{
					// A success advances to the next step and clears its count, so failures left
					// over from an earlier visit to that step don't carry over. The bounds check
					// skips the reset after the last step, where counter equals the count.
					counter += 1;
					counter_max = Mathf.Max(counter_max, counter);

					if (counter < failure_counters_stack.Count)
					{
						failure_counters_stack[counter] = 0;
					}
				}
			} while (counter < plan.Length && !is_generation_canceled_);

			// Success is reported only when the loop ended because every planned step was created.
			if (!is_generation_canceled_)
			{
				last_event.SetEvent_Success();
				yield return level_trace_state;
			}

			yield break;
		}

		/// <summary>
		/// Adopts rooms already in the scene. With no structure or proxy collection, the structure
		/// events and the trace handle receive null. With no yield before its end, this coroutine
		/// runs entirely inside StartCoroutine.
		/// </summary>
		private IEnumerator InitializePredesignedMatrixCoroutin(LevelTraceHandle trace_handle, MatrixPassDataGeneratorBase[] matrix_pass_data_generators, MatrixPassDataLoaderBase[] matrix_pass_data_loaders)
		{
			structure_ = null;
			pLevelDesignParameters.RaiseOnMatrixStructureCreatedEvent(structure_);

			trace_handle.StructureCreated(structure_);

			tile_containers_proxy_collection_ = null;
			pLevelDesignParameters.RaiseOnMatrixStructureProxyCreatedEvent(tile_containers_proxy_collection_);

			LoadPredesignedProxies();

			pLevelDesignParameters.RaiseOnMatrixRoomsCreated();

			matrix_pass_data_collection_ = GenerateDatas(matrix_pass_data_generators);
			pLevelDesignParameters.RaiseOnMatrixPassDataCollectionGenerated(matrix_pass_data_collection_);

			waiting_loaders_ = ListUtility.ToList(matrix_pass_data_loaders);

			LoadDatas(MatrixPassDataLoadTimeEnum.Immediate);

			CheckTileContainersExpiredDatas(TileContainerDataExpirationTimeEnum.TileContainersDataLoadDone);
			CheckTileContainersExpiredDatas(TileContainerDataExpirationTimeEnum.MatrixCreationDone);

			pLevelDesignParameters.RaiseOnMatrixGenerated();

			GC.Collect();
			is_first_update_after_initialization_ = true;
			yield break;
		}

		/// <summary>
		/// Only sets a flag, and the procedural search stops after its current attempt. The
		/// predesigned coroutine never checks it.
		/// </summary>
		public void CancelGeneration()
		{
			is_generation_canceled_ = true;
		}

		/// <summary>
		/// Takes every RoomComponent found in the scene and reparents it under the matrix while
		/// keeping its world position. It initializes each room, then builds the tile map from all
		/// of them.
		/// </summary>
		private void LoadPredesignedProxies()
		{
			RoomComponent[] rooms = GameObject.FindObjectsOfType<RoomComponent>();

			for (int i = 0; i < rooms.Length; i++)
			{
				RoomComponent tile_container = rooms[i];

				tile_container.transform.SetParent(this.transform, true);

				tile_container.InitializePredesignedTileContainer();

				tile_container.InvalidateArea();

				rooms_.Add(tile_container);
			}

			CreateTileMap();

			CheckTileContainersExpiredDatas(TileContainerDataExpirationTimeEnum.TileContainersCreationDone);
		}

		/// <summary>
		/// Turns each proxy into a room game object in the collection's order. Each container's
		/// data is checked for expiry at TileContainersProxyCreationDone before its object is made.
		/// </summary>
		private void LoadProceduralProxies(List<RoomGeneratorAsset> tile_container_generators)
		{
			List<TileContainerProxy> ordered_tile_transform_proxies = tile_containers_proxy_collection_.pTileContainersProxy;

			for (int i = 0; i < ordered_tile_transform_proxies.Count; i++)
			{
				TileContainerProxy tile_container_proxy = ordered_tile_transform_proxies[i];

				int tile_container_id = tile_container_proxy.pTileContainerID;
				TileContainerDataCollection data_collection = structure_.GetTileContainerDataCollection(tile_container_id);
				data_collection.CheckExpiredDatas(TileContainerDataExpirationTimeEnum.TileContainersProxyCreationDone);

				RoomComponent tile_container = tile_container_proxy.CreateTileContainerGameobject(this, tile_container_generators, tile_containers_proxy_collection_, pLevelDesignParameters);

				tile_container.InvalidateArea();

				rooms_.Add(tile_container);
			}

			// Built only after every room has been added, because the map bounds come from all of
			// them.
			CreateTileMap();

			CheckTileContainersExpiredDatas(TileContainerDataExpirationTimeEnum.TileContainersCreationDone);
		}

		/// <summary>
		/// first_calculation is passed by reference so CalculateMinMax can tell the first room from
		/// later ones. The margin then widens both corners: min (0,3), max (10,8) with margin 2
		/// gives (-2,1) and (12,10).
		/// </summary>
		private void CalculateMapCornerLocation(List<RoomComponent> tile_containers, out Vector2 total_min_location, out Vector2 total_max_location)
		{
			int default_extra_size = pLevelDesignParameters.pMapMarginSize;

			total_min_location = Vector2.zero;
			total_max_location = Vector2.zero;

			bool first_calculation = true;
			for (int i = 0; i < tile_containers.Count; i++)
			{
				tile_containers[i].CalculateMinMax(ref total_min_location, ref total_max_location, ref first_calculation);
			}

			total_min_location = total_min_location - new Vector2(1, 1) * (float)default_extra_size;
			total_max_location = total_max_location + new Vector2(1, 1) * (float)default_extra_size;
		}

		/// <summary>
		/// Moves the matrix transform to the position of the negated minimum corner. It then
		/// invalidates each room's area after the move, before any room writes tiles into the grid.
		/// </summary>
		private void CreateTileMap()
		{
			List<RoomComponent> tile_container_containers = rooms_;

			Vector2 total_min_location;
			Vector2 total_max_location;
			CalculateMapCornerLocation(tile_container_containers, out total_min_location, out total_max_location);

			Vector2 position_to_location_offset = -total_min_location;
			this.transform.position = Architect.LocationToPosition(position_to_location_offset);

			for (int i = 0; i < tile_container_containers.Count; i++)
			{
				tile_container_containers[i].InvalidateArea();
			}

			// The size includes both corners: min (-2,1) to max (12,10) gives width 15 and height
			// 10. The int cast drops any fraction.
			int map_width = (int)(total_max_location.x - total_min_location.x + 1);
			int map_height = (int)(total_max_location.y - total_min_location.y + 1);

			Tile[][] tile_map = new Tile[map_width][];
			for (int i = 0; i < map_width; i++)
			{
				tile_map[i] = new Tile[map_height];
			}

			for (int j = 0; j < tile_container_containers.Count; j++)
			{
				tile_container_containers[j].UpdateTileMap(tile_map, pLevelDesignParameters);
			}

			// Tile types are resolved only after every room has written its tiles, because each
			// type is computed from the whole map at (x, y). Empty cells stay null.
			for (int x = 0; x < map_width; x++)
			{
				for (int y = 0; y < map_height; y++)
				{
					Tile tile = tile_map[x][y];
					if (tile != null)
					{
						tile.SetTileType(tile.pTilePhysicEnum.ToTileTypeEnum(tile_map, x, y));
					}
				}
			}

			tile_map_ = tile_map;
		}

		/// <summary>
		/// Lets every room's data collection drop the entries that expire at the given milestone.
		/// </summary>
		private void CheckTileContainersExpiredDatas(TileContainerDataExpirationTimeEnum expiration_event)
		{
			for (int i = 0; i < rooms_.Count; i++)
			{
				rooms_[i].pDataCollection.CheckExpiredDatas(expiration_event);
			}
		}

		/// <summary>
		/// Maps each type to the types that must be done before it. An item's required types go
		/// under its own type, and the item's type is added under each dependent type it lists.
		/// Example: A requires B, and C names A as a dependent, which gives A → [B, C]. Entries are
		/// keyed by type, so instances of one class share a list, and duplicates are kept.
		/// </summary>
		private static Dictionary<Type, List<Type>> GetDependencies(List<IDependency> items)
		{
			Dictionary<Type, List<Type>> result = new Dictionary<Type, List<Type>>();

			for (int i = 0; i < items.Count; i++)
			{
				IDependency item = items[i];

				Type item_type = item.GetType();

				List<Type> required = item.GetRequiredTypes();
				if (required != null)
				{
					if (result.ContainsKey(item_type))
					{
						result[item_type].AddRange(required);
					}
					else
					{
						result.Add(item_type, required);
					}
				}

				List<Type> dependents = item.GetDependentTypes();
				if (dependents != null)
				{
					for (int j = 0; j < dependents.Count; j++)
					{
						Type dependent_type = dependents[j];

						if (result.ContainsKey(dependent_type))
						{
							result[dependent_type].Add(item_type);
						}
						else
						{
							result.Add(dependent_type, new List<Type>() { item_type });
						}
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Widens the loaders to IDependency so the shared overload can build the graph.
		/// </summary>
		private static Dictionary<Type, List<Type>> GetDependencies(List<MatrixPassDataLoaderBase> loaders)
		{
			List<IDependency> items = new List<IDependency>();

			for (int i = 0; i < loaders.Count; i++)
			{
				items.Add(loaders[i]);
			}

			return GetDependencies(items);
		}

		/// <summary>
		/// Widens the generators to IDependency so the shared overload can build the graph.
		/// </summary>
		private static Dictionary<Type, List<Type>> GetDependencies(List<MatrixPassDataGeneratorBase> generators)
		{
			List<IDependency> items = new List<IDependency>();

			for (int i = 0; i < generators.Count; i++)
			{
				items.Add(generators[i]);
			}

			return GetDependencies(items);
		}

		/// <summary>
		/// Runs waiting loaders in passes until none remain or a pass makes no progress. A loader
		/// is ready when its first required load time is no later than load_time, compared by enum
		/// value, and every type it depends on has reported done. A ready loader whose required
		/// data are unavailable logs a warning and stays waiting.
		/// </summary>
		private void LoadDatas(MatrixPassDataLoadTimeEnum load_time)
		{
			if (waiting_loaders_ == null)
			{
				return;
			}

			bool all_loaded = true;

			Dictionary<Type, List<Type>> loaders_dependencies = GetDependencies(waiting_loaders_);

			while (waiting_loaders_.Count > 0)
			{
				int prev_waiting_loader_count = waiting_loaders_.Count;

				bool is_waitng = false;
				for (int i = 0; i < waiting_loaders_.Count; i++)
				{
					MatrixPassDataLoaderBase loader = waiting_loaders_[i];
					Type loader_type = loader.GetType();

					MatrixPassDataLoadTimeEnum required_load_time = loader.GetFirstRequiredLoadTime();

					bool ready = true;
					if (required_load_time > load_time)
					{
						is_waitng = true;
						ready = false;
					}
					else
					{
						List<Type> loader_dependent_types = null;
						if (loaders_dependencies.ContainsKey(loader_type))
						{
							loader_dependent_types = loaders_dependencies[loader_type];
						}

						if (loader_dependent_types != null)
						{
							if (!matrix_pass_data_collection_.IsLoadersDone(loader_dependent_types))
							{
								ready = false;
							}
						}
					}

					if (ready)
					{
						List<Type> loader_required_data_types = loader.GetRequiredDataTypes();
						List<MatrixPassDataBase> loader_datas;

						if (matrix_pass_data_collection_.GetApplicableDatas(loader_required_data_types, out loader_datas))
						{
							loader.LoadData(tile_containers_proxy_collection_, matrix_pass_data_collection_, loader_datas);
							matrix_pass_data_collection_.LoaderDone(loader.GetType());
							waiting_loaders_.Remove(loader);
							// Steps back because Remove shifted the next loader into slot i.
							i--;
						}
						else
						{
							System.Text.StringBuilder warning_builder = new System.Text.StringBuilder();
							warning_builder.Append("Loading ");
							warning_builder.Append(loader.name);
							warning_builder.Append(" failed. Required data types : ");
							for (int j = 0; j < loader_required_data_types.Count; j++)
							{
								if (j != 0)
								{
									warning_builder.Append(", ");
								}

								warning_builder.Append(loader_required_data_types[j].Name);
							}
							Debug.LogWarning(warning_builder.ToString());
						}
					}
				}

				// Dead lock check
				if (waiting_loaders_.Count == prev_waiting_loader_count)
				{
					// If a stalled pass still has a loader waiting for a later load time, this
					// call ends and the rest are kept for the next one, such as the FirstUpdate
					// call from Update. A stall with nothing waiting on time cannot resolve
					// through later calls, so it throws.
					if (is_waitng)
					{
						all_loaded = false;
						break;
					}
					else
					{
						System.Text.StringBuilder error_builder = new System.Text.StringBuilder();
						error_builder.Append("MatrixPassDataLoader process dead locked! : ");
						for (int i = 0; i < waiting_loaders_.Count; i++)
						{
							if (i != 0)
							{
								error_builder.Append(", ");
							}

							error_builder.Append(waiting_loaders_[i].name);
						}

						throw new Exception(error_builder.ToString());
					}
				}
			}

			// Only after every loader finishes are the proxy collection and loader list released
			// and OnMatrixPassDatasLoaded raised.
			if (all_loaded)
			{
				waiting_loaders_ = null;
				tile_containers_proxy_collection_ = null;
				pLevelDesignParameters.RaiseOnMatrixPassDatasLoaded();
			}
		}

		/// <summary>
		/// Runs each generator once, in passes, after all the types it depends on are done. A
		/// generator that returns null still counts as done. A pass with no progress logs the
		/// stalled generators and stops instead of throwing, so the returned collection lacks their
		/// data.
		/// </summary>
		private MatrixPassDataCollection GenerateDatas(MatrixPassDataGeneratorBase[] matrix_pass_data_generators)
		{
			List<MatrixPassDataGeneratorBase> generators = ListUtility.ToList(matrix_pass_data_generators);

			MatrixPassDataCollection datas = new MatrixPassDataCollection();

			Dictionary<Type, List<Type>> generator_dependencies = GetDependencies(generators);

			while (generators.Count > 0)
			{
				int prev_dependent_count = generators.Count;

				for (int i = 0; i < generators.Count; i++)
				{
					MatrixPassDataGeneratorBase generator = generators[i];

					Type generator_type = generator.GetType();
					bool ready = true;
					List<Type> generator_dependencies_types = null;
					if (generator_dependencies.ContainsKey(generator_type))
					{
						generator_dependencies_types = generator_dependencies[generator_type];
					}

					if (generator_dependencies_types != null)
					{
						if (!datas.IsGeneratorsDone(generator_dependencies_types))
						{
							ready = false;
						}
					}

					if (ready)
					{
						MatrixPassDataBase data = generator.GenerateData(tile_containers_proxy_collection_, datas);

						datas.GeneratorDone(generator_type);

						if (data != null)
						{
							datas.AddData(data);
						}

						generators.Remove(generator);
						// Steps back because Remove shifted the next generator into slot i.
						i--;
					}
				}

				// Dead lock check
				if (generators.Count == prev_dependent_count)
				{
					System.Text.StringBuilder error_builder = new System.Text.StringBuilder();
					error_builder.Append("These MatrixPassDataGenerators process dead locked! : ");
					for (int i = 0; i < generators.Count; i++)
					{
						if (i != 0)
						{
							error_builder.Append(", ");
						}

						error_builder.Append(generators[i].name);
					}

					LogUtility.Log("MatrixPassUtility", error_builder.ToString(), LogTypeEnum.Error);
					break;
				}
			}

			return datas;
		}

		/// <summary>
		/// Called before either generation mode starts, once per generator in array order.
		/// </summary>
		private static void RaiseGenerationStarted(MatrixPassDataGeneratorBase[] matrix_pass_data_generators)
		{
			for (int i = 0; i < matrix_pass_data_generators.Length; i++)
			{
				matrix_pass_data_generators[i].MatrixGenerationStarted();
			}
		}


		/// <summary>
		/// Matches the given type and its subclasses or implementers through IsAssignableFrom, in
		/// array order. It returns null, not an empty list, when nothing matches.
		/// </summary>
		public List<MatrixPassDataGeneratorBase> FindDataGenerators(Type type)
		{
			List<MatrixPassDataGeneratorBase> result = null;

			for (int i = 0; i < data_generators_.Length; i++)
			{
				MatrixPassDataGeneratorBase data_generator = data_generators_[i];
				Type source_type = data_generator.GetType();

				if (type.IsAssignableFrom(source_type))
				{
					if (result == null)
					{
						result = new List<MatrixPassDataGeneratorBase>();
					}

					result.Add(data_generator);
				}
			}

			return result;
		}

		/// <summary>
		/// Works like FindDataGenerators, but over the loaders passed to CreateMatrix.
		/// </summary>
		public List<MatrixPassDataLoaderBase> FindDataLoaders(Type type)
		{
			List<MatrixPassDataLoaderBase> result = null;

			for (int i = 0; i < data_loaders_.Length; i++)
			{
				MatrixPassDataLoaderBase data_loader = data_loaders_[i];
				Type source_type = data_loader.GetType();

				if (type.IsAssignableFrom(source_type))
				{
					if (result == null)
					{
						result = new List<MatrixPassDataLoaderBase>();
					}

					result.Add(data_loader);
				}
			}

			return result;
		}

		/// <summary>
		/// Spans locations from -0.5 up to width+0.5 and height+0.5, converted to world positions.
		/// The rect's size is the difference between the two converted corners.
		/// </summary>
		public Rect CalculateLevelArea()
		{
			Vector2 max_location = new Vector2(this.pMapWidth + 0.5f, this.pMapHeight + 0.5f);
			Vector2 max_position = Architect.LocationToPosition(max_location);

			Vector2 min_location = new Vector2(-0.5f, -0.5f);
			Vector2 min_position = Architect.LocationToPosition(min_location);

			return new Rect(min_position.x, min_position.y, max_position.x - min_position.x, max_position.y - min_position.y);
		}

		/// <summary>
		/// Returns the GUIDs of this room's non-entrance doors that serve as another room's
		/// entrance outer door, that is, exits that lead into some room. The order follows rooms_,
		/// not the room's door list.
		/// </summary>
		public List<string> GetRoomExitInnerDoorsGuid(RoomComponent tile_container)
		{
			List<string> result = new List<string>();

			for (int i = 0; i < tile_container.pDoors.Count; i++)
			{
				Door door = tile_container.pDoors[i];

				if (door != tile_container.pEntranceInnerDoor)
				{
					result.Add(door.pDoorGUID);
				}
			}

			List<string> target_doors_guid = new List<string>();

			for (int i = 0; i < rooms_.Count; i++)
			{
				RoomComponent other_tile_container = rooms_[i];

				if (other_tile_container != tile_container && other_tile_container.pEntranceOuterDoor != null)
				{
					string other_door_guid = other_tile_container.pEntranceOuterDoor.pDoorGUID;

					if (result.Contains(other_door_guid))
					{
						target_doors_guid.Add(other_door_guid);
					}
				}
			}

			return target_doors_guid;
		}

		/// <summary>
		/// Appends the room's own entrance inner door, if it has one, after the exit doors.
		/// </summary>
		public List<string> GetRoomInnerDoorsGuid(RoomComponent tile_container)
		{
			List<string> result = GetRoomExitInnerDoorsGuid(tile_container);

			if (tile_container.pEntranceInnerDoor != null)
			{
				result.Add(tile_container.pEntranceInnerDoor.pDoorGUID);
			}

			return result;
		}

		/// <summary>
		/// Converts a world position to a grid location and returns the first room whose area
		/// contains it.
		/// </summary>
		public RoomComponent FindTileContainerByPosition(Vector2 position)
		{
			Vector2 location = Architect.PositionToLocation(position);

			return FindTileContainerByLocation(location);
		}

		/// <summary>
		/// The first match in rooms_ order wins; returns null when no area contains the location.
		/// </summary>
		public RoomComponent FindTileContainerByLocation(Vector2 location)
		{
			for (int i = 0; i < rooms_.Count; i++)
			{
				RoomComponent tile_container = rooms_[i];

				if (tile_container.pArea.Contains(location))
				{
					return tile_container;
				}
			}

			return null;
		}

		/// <summary>
		/// List.Find returns null when no room has this id; the same holds for the other Find
		/// lookups below.
		/// </summary>
		public RoomComponent FindTileContainerByID(int tile_container_id)
		{
			return rooms_.Find(delegate (RoomComponent tile_container)
			{
				return tile_container.pTileContainerID == tile_container_id;
			});
		}

		public RoomComponent FindTileContainerByStaticGUID(string tile_container_generator_static_guid)
		{
			return rooms_.Find(delegate (RoomComponent tile_container)
			{
				return tile_container.pTileContainerGeneratorStaticGUID == tile_container_generator_static_guid;
			});
		}

		public RoomComponent FindTileContainerByGeneratorAsset(RoomGeneratorAsset generator_asset)
		{
			return FindTileContainerByStaticGUID(generator_asset.pGUID);
		}

		public RoomComponent FindTileContainerByDynamicGUID(string tile_container_generator_dynamic_guid)
		{
			return rooms_.Find(delegate (RoomComponent tile_container)
			{
				return tile_container.pTileContainerGeneratorDynamicGUID == tile_container_generator_dynamic_guid;
			});
		}

		public RoomComponent FindTileContainerByTag(TileContainerTagAsset tag)
		{
			return rooms_.Find(delegate (RoomComponent tile_container)
			{
				return tile_container.pDataCollection.CheckTag(tag);
			});
		}

		/// <summary>
		/// Dereferences the lookup directly, so a GUID with no matching room throws a
		/// NullReferenceException.
		/// </summary>
		public int TileContainerDynamicGUIDToID(string dynamic_guid)
		{
			return FindTileContainerByDynamicGUID(dynamic_guid).pTileContainerID;
		}

		/// <summary>
		/// Dereferences the lookup directly, so an id with no matching room throws a
		/// NullReferenceException.
		/// </summary>
		public string TileContainerIDToDynamicGUID(int id)
		{
			return FindTileContainerByID(id).pTileContainerGeneratorDynamicGUID;
		}

		/// <summary>
		/// Acts once after initialization completes, giving loaders due at FirstUpdate their turn;
		/// later frames do nothing.
		/// </summary>
		private void Update()
		{
			if (is_first_update_after_initialization_)
			{
				is_first_update_after_initialization_ = false;

				LoadDatas(MatrixPassDataLoadTimeEnum.FirstUpdate);
			}
		}

		/// <summary>
		/// Clears the singleton and unregisters the message box, so messages to "Matrix" no longer
		/// reach this instance. With destroy_matrix, the game object is handed to Release.
		/// </summary>
		public void Unloading(bool destroy_matrix, bool raise_on_unloading)
		{
			if (raise_on_unloading && OnUnloading != null)
			{
				OnUnloading.Invoke();
			}

			Hermes.sSingleton.UnRegisterMessageBox("Matrix", this);

			sSinglton = null;

			if (destroy_matrix)
			{
				this.gameObject.Release(true);
			}
		}


		/// <summary>
		/// Tag stored at index 0 of a message's contents.
		/// </summary>
		private enum MessageTypeHeaderEnum
		{
			Callback
		}
		/// <summary>
		/// Packs [Callback, callback] into a message for the "Matrix" box, so a caller can act on
		/// the matrix through Hermes without holding a reference to it.
		/// </summary>
		public static void SendCallbackMessage(Action<Matrix> callback)
		{
			object[] message_contents = new object[]
			{
				MessageTypeHeaderEnum.Callback,
				callback
			};
			HermesMessage message = new HermesMessage("Matrix", message_contents);

			Hermes.sSingleton.DeliverMessage(message);
		}

		private void ProcessCallbackMessage(HermesMessage message)
		{
			// Expects the callback at index 1, as SendCallbackMessage packs it.
			Action<Matrix> callback = (Action<Matrix>)(((object[])message.pContents)[1]);

			callback(this);
		}

		public void HermesMessageRecieved(HermesMessage message)
		{
			// Reads the tag at index 0; any tag other than Callback is ignored.
			MessageTypeHeaderEnum message_type = (MessageTypeHeaderEnum)((object[])message.pContents)[0];
			switch (message_type)
			{
				case MessageTypeHeaderEnum.Callback:
					ProcessCallbackMessage(message);
					break;

				default:
					break;
			}
		}
	}
}
