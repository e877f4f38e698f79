/*
 * Builds and holds one room of the level grid: a list of Tile components, its doors, and the
 * identifiers passed in by the generator. InitializeChunkBasedTileContainer copies a chunk's tiles
 * and doors and lays ground corridors in front of connected doors. CarveTheWalls then walks the
 * clockwise chain of wall tiles ring by ring, randomly turning walls into ground and growing new
 * outer rings that are linked into a fresh chain. Tile lookups are linear searches over tiles_,
 * and the bounding rect in pArea is cached until a tile is added or removed. UpdateTileMap later
 * copies the tiles into a shared grid indexed by integer location.
 */
using Valrarel;
using Valrarel.Utilities;
using System;
using System.Collections.Generic;
using UnityEngine;
using Priterix.Utilities;

namespace Priterix.LevelGeneration
{
	public class RoomComponent : MonoBehaviour
	{
		/// <summary>
		/// Rotates a vector 90 degrees counter-clockwise, mapping (x, y) to (-y, x);
		/// CalculateOutsideVector uses it to turn a direction of travel along the wall chain into
		/// the perpendicular outside direction.
		/// </summary>
		private static Quaternion s90DegreeRotation = Quaternion.Euler(0, 0, 90);

		public string pOwnerText { get { return owner_text_; } }
		[SerializeField]
		private string owner_text_;

		public Door pEntranceInnerDoor { get { return entrance_inner_door_; } }
		[HideInInspector]
		[SerializeField]
		private List<Tile> tiles_;
		[HideInInspector]
		[SerializeField]
		private Door entrance_inner_door_;
		[SerializeField]
		private TileContainerDataCollection data_collection_;

		public TileContainerDataCollection pDataCollection { get { return data_collection_; } }

		[SerializeField]
		private int tile_container_id_;
		public int pTileContainerID { get { return tile_container_id_; } }

		[SerializeField]
		private string tile_container_generator_static_guid_;
		public string pTileContainerGeneratorStaticGUID { get { return tile_container_generator_static_guid_; } }

		[SerializeField]
		private string tile_container_generator_dynamic_guid_;
		public string pTileContainerGeneratorDynamicGUID { get { return tile_container_generator_dynamic_guid_; } }

		public List<Door> pDoors { get { return doors_; } }
		[SerializeField]
		private List<Door> doors_;

		public Door pEntranceOuterDoor { get { return entrance_outer_door_; } }
		[SerializeField]
		private Door entrance_outer_door_;

		/// <summary>
		/// Not serialized, so after loading it is false and the first pArea read recomputes the
		/// bounds.
		/// </summary>
		private bool is_area_valid_;
		private Rect area_;
		/// <summary>
		/// Both are created lazily as children of this object by their getters; Unity's null check
		/// treats a destroyed object as null, so a destroyed parent is recreated.
		/// </summary>
		private GameObject tiles_visual_parent_;
		private GameObject extra_tiles_parent_;

		public Rect pArea
		{
			get
			{
				if (is_area_valid_)
				{
					return area_;
				}

				CalculateArea();
				return area_;
			}
		}

		/// <summary>
		/// Grows min and max over every tile location and stores a rect whose size adds one,
		/// because locations are inclusive cell indices: tiles at x = 2 and x = 5 give x = 2 and
		/// width 4. With no tiles the loop never runs and the rect is (0, 0, 1, 1).
		/// </summary>
		private void CalculateArea()
		{
			Vector2 min = Vector2.zero;
			Vector2 max = Vector2.zero;
			bool first_time = true;

			for (int i = 0; i < tiles_.Count; i++)
			{
				MathUtility.CalculateMinMax(tiles_[i].pLocation, ref min, ref max, ref first_time);
			}

			area_.Set(min.x, min.y, max.x - min.x + 1, max.y - min.y + 1);
			is_area_valid_ = true;
		}
		/// <summary>
		/// Needed when tiles move or the list is changed directly, because only AddTile, AddTiles
		/// and RemoveTile clear the cache themselves.
		/// </summary>
		public void InvalidateArea()
		{
			is_area_valid_ = false;
		}

		/// <summary>
		/// Widens bounds owned by the caller with both corners of this room's rect, so several
		/// rooms can be folded into one box; rect.max sits one cell past the last tile because of
		/// the +1 size.
		/// </summary>
		public void CalculateMinMax(ref Vector2 min, ref Vector2 max, ref bool first_time)
		{
			Rect rect = pArea;
			MathUtility.CalculateMinMax(rect.min, ref min, ref max, ref first_time);
			MathUtility.CalculateMinMax(rect.max, ref min, ref max, ref first_time);
		}

		/// <summary>
		/// Order matters here: corridors are placed before carving, and SetCarvedTile reuses any
		/// tile already at a location instead of replacing it with new wall. The door list is
		/// copied into a new list, so later changes to doors_ leave the chunk's own list alone.
		/// </summary>
		public void InitializeChunkBasedTileContainer(
			TileContainersProxyCollection tile_containers_proxy_collection,
			Chunk chunk, List<List<string>> packs_doors_guid, string enterance_inner_door_guid, Door enterance_outer_door, 
			TileContainerDataCollection data_collection, int tile_container_id, string tile_container_generator_static_guid, string tile_container_generator_dynamic_guid,
			LevelDesignParameters level_design_parameters, string owner_text)
		{
			doors_ = new List<Door>(chunk.pDoorsData);
			owner_text_ = owner_text;

			tile_container_id_ = tile_container_id;
			tile_container_generator_static_guid_ = tile_container_generator_static_guid;
			tile_container_generator_dynamic_guid_ = tile_container_generator_dynamic_guid;

			tiles_ = chunk.pTiles.CloneListNonRecursive();
			entrance_inner_door_ = Architect.GetDoor(pDoors, enterance_inner_door_guid);
			entrance_outer_door_ = enterance_outer_door;
			data_collection_ = data_collection;

			InitializeDoorTiles(tile_containers_proxy_collection, packs_doors_guid, pDoors, level_design_parameters);

			{
				// Carving starts from the first tile of the chunk's first door, so a chunk with no
				// doors or with an empty first door is rejected here.
				if (chunk.pDoorsData.Count == 0)
				{
					throw new Exception("'" + chunk.gameObject.GetGameObjectFullName() + "' doesn't have door!");
				}
				if (chunk.pDoorsData[0].pTiles.Count == 0 || chunk.pDoorsData[0].pTiles[0] == null)
				{
					throw new Exception("'" + chunk.pDoorsData[0].gameObject.GetGameObjectFullName() + "' tiles not set!");
				}
				Tile first_door_tile = chunk.pDoorsData[0].pTiles[0];
				CarveTheWalls(level_design_parameters.pProceduralParameters.pCarveEffect, first_door_tile);
			}
		}

		/// <summary>
		/// Gathers the tiles already placed under this object in the scene instead of copying a
		/// chunk; doors and identifiers keep their serialized values.
		/// </summary>
		public void InitializePredesignedTileContainer()
		{
			Tile[] tiles = GetComponentsInChildren<Tile>();
			tiles_ = tiles.ToList();
		}

		/// <summary>
		/// Walks the closed clockwise chain with a three-tile window of previous, current and next.
		/// Layer 0 is the chain of existing walls, where each carvable tile may become ground.
		/// Every layer also lays a new ring one step outward through SetCarvedTile and links it
		/// clockwise, and the next layer walks that new ring. With depth d, rings 1 to d are added,
		/// and the loop stops when HandleCycleStart reaches layer d.
		/// </summary>
		private void CarveTheWalls(LevelCarveEffectParameters carve_effect_parameters, Tile first_door_tile)
		{
			float carve_probability = 0;
			int layer = -1;
			Tile last_created_tile = null;
			Tile[] window = new Tile[3];
			Tile first_wall_tile = null;
			Vector2 current_outside_vector = Vector2.zero;
			Vector2 last_tile_location = Vector2.zero;
			Vector2 new_tile_location = Vector2.zero;
			// Holds queued step vectors for the outer ring while the outside direction has turned
			// clockwise; rotating_status counts net turning in 45-degree steps and is negative for
			// clockwise.
			List<Vector2> rotating_movements = new List<Vector2>();
			int rotating_status = 0;

			do
			{
				// Both are null on the first pass, so a cycle starts at once; after that this
				// fires whenever the walk returns to the ring's first tile.
				if (window[1] == first_wall_tile)
				{
					bool cycle_start_ok = HandleCycleStart(ref layer, carve_effect_parameters, ref first_wall_tile, ref last_created_tile, ref current_outside_vector, ref window, ref new_tile_location, out carve_probability, first_door_tile);
					if (!cycle_start_ok)
						break;
				}

				// A tile without a successor reports its own location, which the second check
				// catches; a successor location that has no tile in tiles_ gives null.
				window[2] = GetTile(window[1].GetNextWallTileLocation());
				if (window[2] == null)
				{
					throw new Exception(name + " : Next tile is null. " + window[1].gameObject.name);
				}
				if (window[2] == window[1])
				{
					throw new Exception(name + " : Next tile is current tile. " + window[1].gameObject.name);
				}

				Vector2 next_outside_vector = CalculateOutsideVector(window[1], window[2]);

				// First layer.
				if (layer == 0 && window[1].pCanBeCarved)
				{
					if (DiceForCarve(carve_probability))
					{
						window[1].SetTilePhysicEnum(TilePhysicEnum.Ground, refresh_editor_visual: true);
					}
				}

				HandleRotations(current_outside_vector, next_outside_vector, rotating_movements, window, ref rotating_status);

				// A net clockwise turn of 90 degrees or more: the two queued movements are used to
				// place two outer tiles, or three when IsFullCorner holds, and then both entries
				// are dropped and the status is paid back by 2.
				if (rotating_status <= -2)
				{
					last_created_tile = SetCarvedTile(last_created_tile, ref new_tile_location, ref last_tile_location, rotating_movements[0], layer, carve_effect_parameters.carve_effect_depth_, window[1], carve_probability);
					if (IsFullCorner(window[1]))
					{
						// For cases entering a corner like this #__
						//                                       # <- next tile
						//                                       # <- previous tile
						last_created_tile = SetCarvedTile(last_created_tile, ref new_tile_location, ref last_tile_location, rotating_movements[1], layer, carve_effect_parameters.carve_effect_depth_, window[1], carve_probability);
					}
					last_created_tile = SetCarvedTile(last_created_tile, ref new_tile_location, ref last_tile_location, rotating_movements[1], layer, carve_effect_parameters.carve_effect_depth_, window[1], carve_probability);
					rotating_movements.RemoveAt(0);
					rotating_movements.RemoveAt(0);
					rotating_status += 2;
				}
				else if (rotating_status >= 2)
				{
					rotating_status -= 2;

					if (IsFullCorner(window[1]))
					{
						// For cases exiting a corner like this  _#
						//                                      |
						new_tile_location = last_tile_location;
						Tile tile_to_remove = GetTile(last_tile_location);
						RemoveTile(tile_to_remove);
						Destroy(tile_to_remove.gameObject);
					}
				}
				else
				{
					// Straight walking or a small turn places one outer tile and then moves by the
					// same step the inner walk takes.
					last_created_tile = SetCarvedTile(last_created_tile, ref new_tile_location, ref last_tile_location, window[2].pLocation - window[1].pLocation, layer, carve_effect_parameters.carve_effect_depth_, window[1], carve_probability);
				}

				// Shifts the window forward; window[2] is filled again at the top of the next
				// pass.
				window[0] = window[1];
				window[1] = window[2];
				window[2] = null;

				current_outside_vector = next_outside_vector;
			}
			while (layer < carve_effect_parameters.carve_effect_depth_);
		}

		/// <summary>
		/// True when both the previous and the next wall tile share a row or column with the
		/// corner, which means neither link is diagonal; finding the previous tile is a linear
		/// search over tiles_.
		/// </summary>
		private bool IsFullCorner(Tile corner_tile)
		{
			Vector2 previouse_tile_location = FindPreviouseWallTile(corner_tile).pLocation;
			Vector2 next_tile_location = corner_tile.GetNextWallTileLocation();
			bool previouse_vertical_or_horizontal = (previouse_tile_location.x == corner_tile.pLocation.x) || (previouse_tile_location.y == corner_tile.pLocation.y);
			bool next_vertical_or_horizontal = (next_tile_location.x == corner_tile.pLocation.x) || (next_tile_location.y == corner_tile.pLocation.y);
			return (previouse_vertical_or_horizontal && next_vertical_or_horizontal);
		}

		/// <summary>
		/// Adds this step's turn to rotating_status in 45-degree units, truncated toward zero, and
		/// resizes rotating_movements to -rotating_status entries (none when the status is
		/// non-negative), padding with the current step vector or dropping from the end. Example: a
		/// -90 change from status 0 gives -2, so two copies of the current step are queued.
		/// </summary>
		private void HandleRotations(Vector2 current_outside_vector, Vector2 next_outside_vector, List<Vector2> rotating_movements, Tile[] window, ref int rotating_status)
		{
			float rotation_change = CalcualteRotationChange(current_outside_vector, next_outside_vector);
			int rotation_change_in_cycles = (int)(rotation_change / (360 / 8));
			rotating_status += rotation_change_in_cycles;
			int required_movements_in_opposite_direction = Mathf.Max(0, -rotating_status);
			while (rotating_movements.Count < required_movements_in_opposite_direction)
			{
				rotating_movements.Add(window[2].pLocation - window[1].pLocation);
			}
			while (rotating_movements.Count > required_movements_in_opposite_direction)
			{
				rotating_movements.RemoveAt(rotating_movements.Count - 1);
			}
		}

		/// <summary>
		/// Advances to the next layer and sets up the window for walking it, returning false once
		/// layer reaches the carve depth, which ends CarveTheWalls. carve_probability shrinks
		/// geometrically: a first value of 0.5 with multiplier 0.5 gives 0.5, 0.25 and 0.125 for
		/// layers 0, 1 and 2.
		/// </summary>
		private bool HandleCycleStart(ref int layer, LevelCarveEffectParameters carve_parameters,
			ref Tile first_wall_tile, ref Tile last_created_tile, ref Vector2 current_outside_vector, ref Tile[] window,
			ref Vector2 new_tile_location, out float carve_probability, Tile first_door_tile)
		{
			++layer;

			if (layer >= carve_parameters.carve_effect_depth_)
			{
				carve_probability = 0;
				return false;
			}

			if (first_wall_tile == null)
			{
				// The first ring starts at the tile lying under the first door tile.
				first_wall_tile = FindAWallTile(first_door_tile);
			}
			else
			{
				// Later rings start one outside step past the previous start, which lands on the
				// ring just built; linking that ring's last tile to this start closes it so it can
				// be walked.
				first_wall_tile = GetTile(first_wall_tile.pLocation + current_outside_vector);
				last_created_tile.pNextClockwiseWallTile = first_wall_tile;
				last_created_tile = null;
			}

			window[0] = FindPreviouseWallTile(first_wall_tile);
			window[1] = first_wall_tile;
			window[2] = null;

			current_outside_vector = CalculateOutsideVector(window[0], window[1]);
			// The outer ring for this layer begins one step outward from the first tile.
			new_tile_location = window[1].pLocation + current_outside_vector;

			float scatter_factor = Mathf.Pow(carve_parameters.each_layer_carve_probability_multiplier_, layer);
			carve_probability = carve_parameters.first_layer_carve_probability_ * scatter_factor;
			return true;
		}

		/// <summary>
		/// Places or reuses the outer tile at new_tile_location, advances new_tile_location by
		/// moving_vector, and links the previous outer tile to this one. A new tile can be ground
		/// only below the last layer and only outside a ground inner tile, and then only with the
		/// layer's probability; the outermost ring is therefore wall apart from tiles that already
		/// existed.
		/// </summary>
		private Tile SetCarvedTile(Tile last_created_tile, ref Vector2 new_tile_location, ref Vector2 last_tile_location,
			Vector2 moving_vector, int layer, int carve_depth, Tile current_tile, float carve_probability)
		{
			Tile tile = GetTile(new_tile_location);
			if (tile == null)
			{
				bool new_tile_is_ground = (layer < (carve_depth - 1)) &&
					current_tile.CheckTilePhysicEnum(TilePhysicEnum.Ground) &&
					DiceForCarve(carve_probability);

				tile = SetTile(new_tile_location, new_tile_is_ground ? TilePhysicEnum.Ground : TilePhysicEnum.Wall);
			}
			last_tile_location = new_tile_location;
			new_tile_location += moving_vector;

			if (last_created_tile != null)
			{
				last_created_tile.pNextClockwiseWallTile = tile;
			}
			return tile;
		}

		/// <summary>
		/// Takes the difference of the two directions in whole degrees, wrapped so that crossing
		/// ±180 reads as a small turn: going from 180 to -135 gives -315, which wraps to +45. Going
		/// from up (0,1) to right (1,0) gives -90, a clockwise turn.
		/// </summary>
		private float CalcualteRotationChange(Vector2 current_outside_vector, Vector2 next_outside_vector)
		{
			float current_door_outside_vector_rotation = Mathf.Atan2(current_outside_vector.y, current_outside_vector.x);
			float current_door_outside_vector_rotation_eight_divided = Mathf.Round(current_door_outside_vector_rotation * Mathf.Rad2Deg);

			float next_door_outside_vector_rotation = Mathf.Atan2(next_outside_vector.y, next_outside_vector.x);
			float next_door_outside_vector_rotation_eight_divided = Mathf.Round(next_door_outside_vector_rotation * Mathf.Rad2Deg);

			float rotation_change = next_door_outside_vector_rotation_eight_divided - current_door_outside_vector_rotation_eight_divided;
			if (rotation_change > 90)
			{
				rotation_change -= 360;
			}
			else if (rotation_change < -90)
			{
				rotation_change += 360;
			}
			return rotation_change;
		}

		/// <summary>
		/// Adds the steps into and out of a tile, using the straight step in place of the diagonal
		/// one when only one is diagonal, rotates the sum 90 degrees and reduces each component to
		/// -1, 0 or 1. Steps (1,0) and (1,0) sum to (2,0), rotate to (0,2) and give (0,1). Rounding
		/// removes float error left by the rotation.
		/// </summary>
		private static Vector2 CalculateOutsideVector(Tile previous_tile, Tile current_tile)
		{
			Vector2 previous_tile_vector = previous_tile.pMoveToNextWallTileVector;
			Vector2 current_tile_vector = current_tile.pMoveToNextWallTileVector;

			bool previous_tile_diagonal = IsVectorDiagonal(previous_tile_vector);
			bool current_tile_diagonal = IsVectorDiagonal(current_tile_vector);
			if (previous_tile_diagonal && !current_tile_diagonal)
			{
				previous_tile_vector = current_tile_vector;
			}
			else if (!previous_tile_diagonal && current_tile_diagonal)
			{
				current_tile_vector = previous_tile_vector;
			}

			Vector2 vector_sum = previous_tile_vector + current_tile_vector;
			Vector2 outside_vector = s90DegreeRotation * vector_sum;
			outside_vector.x = Mathf.Round(outside_vector.x);
			if (outside_vector.x != 0)
			{
				outside_vector.x /= Mathf.Abs(outside_vector.x);
			}
			outside_vector.y = Mathf.Round(outside_vector.y);
			if (outside_vector.y != 0)
			{
				outside_vector.y /= Mathf.Abs(outside_vector.y);
			}
			return outside_vector;
		}

		private static bool IsVectorDiagonal(Vector2 vector)
		{
			return vector.x != 0 && vector.y != 0;
		}

		private Tile FindAWallTile(Tile first_door_tile)
		{
			Vector2 temp_tile_location = first_door_tile.pLocation;
			Tile tile = GetTile(temp_tile_location);
			return tile;
		}

		private Tile FindPreviouseWallTile(Tile wall_tile)
		{
			// Returns the first tile in list order whose successor is at wall_tile's location, or
			// null if there is none.
			Tile tile = FindTile((tile_) => { return tile_.GetNextWallTileLocation() == wall_tile.pLocation; });
			return tile;
		}

		private static bool DiceForCarve(float carve_probability)
		{
			// Both bounds are inclusive, so probability 1 always succeeds, and probability 0
			// succeeds only when Random.Range returns exactly 0.
			bool new_tile_is_ground = ((UnityEngine.Random.Range(0.0f, 1.0f) <= carve_probability));
			return new_tile_is_ground;
		}

		public void AddTile(Tile tile)
		{
			tiles_.Add(tile);
			is_area_valid_ = false;
		}
		public void AddTiles(List<Tile> tiles)
		{
			tiles_.AddRange(tiles);
			is_area_valid_ = false;
		}

		public Tile GetTile(Vector2 location)
		{
			Tile tile = tiles_.FindTile(location);
			return tile;
		}

		public List<Tile> FindTiles(Predicate<Tile> predicate)
		{
			List<Tile> tiles = tiles_.FindAll(predicate);
			return tiles;
		}

		public Tile FindTile(Predicate<Tile> predicate)
		{
			Tile tile = tiles_.Find(predicate);
			return tile;
		}

		public Tile GetTile(int i, int j)
		{
			Tile tile = tiles_.FindTile(i, j);
			return tile;
		}

		public List<Tile> GetTiles()
		{
			return tiles_;
		}

		/// <summary>
		/// Reuses an existing tile at the location and only changes its type; otherwise it creates
		/// one under the Extra tiles object and adds it, which invalidates the area.
		/// </summary>
		public Tile SetTile(Vector2 tile_location, TilePhysicEnum tile_physic_enum)
		{
			Tile tile = GetTile(tile_location);
			if (tile == null)
			{
				tile = Tile.CreateTile(tile_location, tile_physic_enum, GetExtraTilesParent().transform);
				AddTile(tile);
			}
			else
			{
				tile.SetTilePhysicEnum(tile_physic_enum, refresh_editor_visual: true);
			}
			return tile;
		}

		public void RemoveTile(Tile tile)
		{
			tiles_.Remove(tile);
			is_area_valid_ = false;
		}

		public void UpdateTileMap(Tile[][] tile_map, LevelDesignParameters parameters)
		{
			for (int i = 0; i < tiles_.Count; i++)
			{
				// Locations are truncated to ints and used as [x][y]; a tile that falls outside
				// the map throws, is logged and skipped, and the loop goes on.
				int tile_x = (int)tiles_[i].pLocation.x;
				int tile_y = (int)tiles_[i].pLocation.y;
				try
				{
					tile_map[tile_x][tile_y] = tiles_[i];
				}
				catch
				{
					Debug.LogError("Updating tile map failed at '" + gameObject.name + "' for adding " + tiles_[i].ToString());
				}
				// In procedural mode every tile's renderer follows the show-tile-blocks setting,
				// including a tile that failed to fit the map.
				if (parameters.pMode == LevelDesignModeEnum.Procedural)
				{
					Renderer rend = tiles_[i].GetComponent<Renderer>();
					rend.enabled = parameters.pProceduralParameters.pShowTileBlocks;
				}
			}
		}

		/// <summary>
		/// Linear search by GUID that returns null when no door matches.
		/// </summary>
		public Door GetDoor(string door_guid)
		{
			for (int i = 0; i < pDoors.Count; i++)
			{
				if (pDoors[i].pDoorGUID == door_guid)
					return pDoors[i];
			}
			return null;
		}

		public GameObject GetTilesVisualParent()
		{
			if (tiles_visual_parent_ == null)
			{
				tiles_visual_parent_ = new GameObject("Tiles visual");
				tiles_visual_parent_.transform.SetParent(transform);
			}

			return tiles_visual_parent_;
		}

		private GameObject GetExtraTilesParent()
		{
			if (extra_tiles_parent_ == null)
			{
				extra_tiles_parent_ = new GameObject("Extra tiles");
				extra_tiles_parent_.transform.SetParent(transform);
			}

			return extra_tiles_parent_;
		}

		/// <summary>
		/// For every connected door listed in the packs, paints a ground strip as wide as the door,
		/// running from the door's own row outward to the carve depth inclusive. For example, a
		/// two-tile door at (10,5) with outside vector (0,1), tile direction (1,0) and depth 2 sets
		/// x 10 to 11 and y 5 to 7 to ground, six tiles. Because carving adds rings 1 to depth, the
		/// strip cuts through every ring.
		/// </summary>
		protected void InitializeDoorTiles(TileContainersProxyCollection tile_containers_proxy_collection,
			List<List<string>> packs_doors_proxy, List<Door> doors, LevelDesignParameters level_design_parameters)
		{
			for (int i = 0; i < packs_doors_proxy.Count; i++)
			{
				for (int j = 0; j < packs_doors_proxy[i].Count; j++)
				{
					string door_proxy_guid = packs_doors_proxy[i][j];
					DoorProxy door_proxy = tile_containers_proxy_collection.GetDoorProxy(tile_container_id_, door_proxy_guid);
					// Doors without a connection get no corridor.
					if (!door_proxy.pIsConnected)
						continue;

					Door door = Architect.GetDoor(doors, door_proxy_guid);
					if (door == null)
					{
						Debug.LogError("Door '" + door_proxy_guid + "' not found on '" + gameObject.GetGameObjectFullName() + "'", this);
						continue;
					}

					Vector2 outside_vector = door.pDirection.GetVector();
					Vector2 door_tiles_direction_vector = Architect.GetDoorTilesDirectionVector(door.pDirection);
					Vector2 first_tile_door_location = door.pTiles[0].pLocation;
					int door_tiles_count = door.pTiles.Count;
					for (int i_outside = 0; i_outside <= level_design_parameters.pProceduralParameters.pCarveEffect.carve_effect_depth_; i_outside++)
					{
						for (int j_door_tiles = 0; j_door_tiles < door_tiles_count; j_door_tiles++)
						{
							Vector2 new_tile_location = first_tile_door_location + outside_vector * i_outside + door_tiles_direction_vector * j_door_tiles;
							SetTile(new_tile_location, TilePhysicEnum.Ground);
						}
					}
				}
			}
		}
	}
}
