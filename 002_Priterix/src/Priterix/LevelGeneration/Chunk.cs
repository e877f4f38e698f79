using Valrarel;
using Valrarel.Utilities;
using System;
using System.Collections.Generic;
using UnityEngine;
using Priterix.Utilities;

namespace Priterix.LevelGeneration
{
	/// Chunk class contains chunk data and utilities which are useful for level generator e.g: collision data, tile data etc.
	[LightComponent]
	public class Chunk : MonoBehaviour
	{
		#region Private Variables
		[SerializeField]
		int max_connected_door_;

		[SerializeField]
		List<Tile> tiles_;

		[SerializeField]
		List<Door> doors_data_;

		[SerializeField]
		int door_packs_count_;

		[SerializeField]
		int side_door_packs_count_;
		#endregion

		#region Constructors
		public Chunk()
		{
			tiles_ = new List<Tile>(); ;
			doors_data_ = new List<Door>();
			max_connected_door_ = 4;
		}
		#endregion

		#region Public Properties
		public List<Tile> pTiles { get { return tiles_; } }
		public List<Door> pDoorsData { get { return doors_data_; } }
		public int pDoorPacksCount { get { return door_packs_count_; } }
		public int pSideDoorPacksCount { get { return side_door_packs_count_; } }
		#endregion

		#region Event Handler
		public Rect CalculateArea(Vector2 location)
		{
			Vector2 min_location = Vector2.zero;
			Vector2 max_location = Vector2.zero;

			bool is_first = true;

			for(int i = 0; i < tiles_.Count; i++)
			{
				if(tiles_[i] == null)
				{
					throw new Exception("'" + LogUtility.GetGameObjectFullName(gameObject) + "' tiles not set!");
				}

				MathUtility.CalculateMinMax(tiles_[i].pLocalLocation, ref min_location, ref max_location, ref is_first);
			}

			return new Rect(
				location.x + min_location.x,
				location.y + min_location.y,
				max_location.x - min_location.x + 1f, max_location.y - min_location.y + 1f);
		}

		public Vector2 CalculateSize()
		{
			Rect area = CalculateArea(Vector2.zero);

			return new Vector2(area.width, area.height);
		}

		/// <summary>
		/// Find doors data
		/// </summary>
		/// <returns>list of doors which can connect to target doors</returns>	
		public List<Door> FindDoorsData(List<DirectionEnum> required_door_directions, 
										RangeValue door_width_range,
										DoorTypeEnum door_type, 
										PathTypeEnum path_type_enum)
		{
			return doors_data_.FindAll(door =>
			{
				DoorTypeEnum common_type = door.pDoorType & door_type;
				return (required_door_directions == null || required_door_directions.Contains(door.pDirection)) &&
						door_width_range.ContainesValue(door.DoorWidth) &&
						(common_type == door_type || common_type == door.pDoorType) &&
						door.CheckPathType(path_type_enum);
			});
		}

		public int GetMaxConnectableSideDoors()
		{
			return Mathf.Min(max_connected_door_, side_door_packs_count_);
		}
		#endregion

		#region Event Handlers
		void UpdateTilesDoorsCollection()
		{
			UpdateTiles();
			UpdateDoors();
		}

		public void SaveCurrentTileStatesAsInitialState_EventHandler(object sender, object parameters)
		{
			for(int i = 0; i < tiles_.Count; i++)
			{
				tiles_[i].SetInitialPhysicType();
			}
		}

		public void UpdateTilesDoorsCollection(object sender, object parameters)
		{
			UpdateTilesDoorsCollection();
		}

		public void OnAcquired_EventHandler(object sender, object parameters)
		{
			for(int i = 0; i < tiles_.Count; i++)
			{
				tiles_[i].LoadInitialPhysicType();
			}

			UpdateTilesDoorsCollection();
		}
		#endregion

		#region Public Methods
		public void UpdateEverything(bool update_door_guids)
		{
			UpdateTiles();
			UpdateTilesName();
			RemoveDuplicateTiles();
			UpdateChunkPosition(); // should call the function before ClearTileRotation() because of door's tile calculations
			ClearTilesRotation(); // should call the function before before UpdateDoors() 
			UpdateNextWallTiles();
			UpdateDoors();
			UpdateIChunkUpdates();

			if(update_door_guids)
			{
				UpdateDoorGuids();
			}
		}

		public void UpdateChunkPosition()
		{
			transform.localPosition = Vector3.zero;
		}

		public void ClearTilesRotation()
		{
			for(int i = 0; i < tiles_.Count; i++)
			{
				Tile tile = tiles_[i];
				Vector3 tile_position = tile.transform.position;
				tile_position = tile_position.RoundMultiplyOf(2f);
				tile.transform.rotation = Quaternion.identity;
				tile.transform.position = tile_position;
			}
		}

		public void UpdateTilesName()
		{
			for(int i = 0; i < tiles_.Count; i++)
			{
				Tile tile = tiles_[i];
				tile.gameObject.name = tile.ToString();
			}
		}

		public void UpdateDoorGuids()
		{
			for(int i = 0; i < doors_data_.Count; i++)
			{
				doors_data_[i].UpdateGUID();
			}
		}

		public void UpdateTiles()
		{
			// Find all tiles
			tiles_.Clear();
			tiles_.AddRange(GetComponentsInChildren<Tile>(true));
		}

		public void UpdateIChunkUpdates()
		{
			IChunkUpdate[] chunk_updates = GetComponentsInChildren<IChunkUpdate>();
			for(int i = 0; i < chunk_updates.Length; i++)
			{
				chunk_updates[i].UpdatingChunk(this);
			}
		}

		/// <summary>
		/// Convert tiles list to tile grid. needed by different algorithms such as Dordoozi.
		/// null in the array means no tiles is availble at the position.
		/// </summary>
		/// <param name="min_x">raw min_x</param>
		/// <param name="min_y">raw min_y</param>
		/// <param name="left_most_tile_col">first column index with a wall on it</param>
		/// <param name="left_most_tile_row">first row index with a wall on it</param>
		/// <param name="MaxTileArrayElements">Tiles are rarely more than 10000 elements, creating such an array will fertilize lots of null to the memory </param>
		/// <returns>the grid of tiles</returns>
		public Tile[,] GridifyAllTiles(out float min_x, out float min_y, out int leftmost_tile_col, out int leftmost_tile_row, bool remove_cohabiting_tiles = false, bool clear_wall_chains=true, int MaxTileArrayElements = 1000000)
		{
			return GridifyAllTiles(tiles_, out min_x, out min_y, out leftmost_tile_col, out leftmost_tile_row, remove_cohabiting_tiles, clear_wall_chains, MaxTileArrayElements);
		}

		/// <summary>
		/// Convert tiles list to tile grid. needed by different algorithms such as Dordoozi.
		/// null in the array means no tiles is availble at the position.
		/// </summary>
		/// <param name="min_x">raw min_x</param>
		/// <param name="min_y">raw min_y</param>
		/// <param name="left_most_tile_col">first column index with a wall on it</param>
		/// <param name="left_most_tile_row">first row index with a wall on it</param>
		/// <param name="MaxTileArrayElements">Tiles are rarely more than 10000 elements, creating such an array will fertilize lots of null to the memory </param>
		/// <returns>the grid of tiles</returns>
		public static Tile[,] GridifyAllTiles(List<Tile> tiles, out float min_x, out float min_y, out int leftmost_tile_col, out int leftmost_tile_row, bool remove_cohabiting_tiles=false, bool clear_wall_chains=true, int MaxTileArrayElements=1000000)
		{
			if(tiles.Count <= 0)
			{
				min_x = 0;
				min_y = 0;
				leftmost_tile_col = 0;
				leftmost_tile_row = 0;
				return null;
			}
			Vector2 ulc_pos = tiles[0].transform.position;
			Vector2 drc_pos = tiles[0].transform.position;
			for(int ti=0;ti<tiles.Count;++ti)
			{
				Tile t = tiles[ti];
				if(null == t) continue;
				ulc_pos.x = Mathf.Min(ulc_pos.x, t.transform.position.x);
				ulc_pos.y = Mathf.Min(ulc_pos.y, t.transform.position.y);
				drc_pos.x = Mathf.Max(drc_pos.x, t.transform.position.x);
				drc_pos.y = Mathf.Max(drc_pos.y, t.transform.position.y);
				if(clear_wall_chains)
				{
					t.pNextClockwiseWallTile = null;
				}
			}
			Vector2 ulc_loc = Architect.PositionToLocation(ulc_pos);
			Vector2 drc_loc = Architect.PositionToLocation(drc_pos);
			int gridXSize = 1+(int)(drc_loc.x-ulc_loc.x), gridYSize = 1+(int)(drc_loc.y-ulc_loc.y);
			if((gridXSize*gridYSize) > MaxTileArrayElements) Debug.LogError("Preparing for \"Dordoozi\": Grid is too large (" + (gridXSize * gridYSize) + ")");
			Tile[,] tg = new Tile[gridYSize, gridXSize];
			int LMT_row=-1,LMT_col=-1;// Leftet MostTile
			for(int ti=0;ti<tiles.Count;++ti)
			{
				Tile t = tiles[ti];
				Vector2 ngp = Architect.PositionToLocation(t.transform.position); // NodeGridPosition
				int ngrid_y = (int)(ngp.y-ulc_loc.y), ngrid_x = (int)(ngp.x-ulc_loc.x);
				if(null != tg[ngrid_y, ngrid_x])
				{
					if(remove_cohabiting_tiles)
					{
						GameObject.DestroyImmediate(t.gameObject, true); tiles.RemoveAt(ti); ti--; continue;
					}
					else
					{
						Debug.LogWarning("Two tiles are falling in the same grid point ().");
					}
				}
				tg[ngrid_y, ngrid_x] = t;
				if(t.CheckTilePhysicEnum(TilePhysicEnum.Wall))
				{
					if(LMT_row < 0 || ngrid_x < LMT_col || (ngrid_x == LMT_col && ngrid_y < LMT_row))
					{
						LMT_row = ngrid_y; LMT_col = ngrid_x;
					}
				}
			}
			min_x = ulc_pos.x;
			min_y = ulc_pos.y;
			leftmost_tile_col = LMT_col;
			leftmost_tile_row = LMT_row;
			return tg;
		}

		/// Set the next wall tile feild for each of the Tile in this chunk
		/// Next wall tile needed for wall growing within the grow queue and
		/// to determine the direction of a door.
		public void UpdateNextWallTiles()
		{
			if(tiles_.Count == 0)
			{
				Debug.LogWarning("Dordoozi not done: nothing to do.");
				return;
			}
			float ulc_x, ulc_y;
			int ULMT_col,ULMT_row;
			Tile[,] tile_grid = GridifyAllTiles(tiles_, out ulc_x, out ulc_y, out ULMT_col, out ULMT_row);
			if(ULMT_row < 0 || ULMT_col < 0)
			{
				Debug.LogWarning("Dordoozi not done: no wall tile found.");
				return;
			}
			// Go around eight possible
			//   7     0     1
			//
			//   6           2
			//
			//   5     4     3
			int[] grid_ds_x = { 0, 1, 1, 1,  0, -1,-1,-1}; // Direction shift based on grid_index
			int[] grid_ds_y = { 1, 1, 0, -1,-1, -1, 0, 1}; // Direction shift based on grid_index
			int grid_index = 3;
			for(Tile W = tile_grid[ULMT_row, ULMT_col]; null!=W && null==W.pNextClockwiseWallTile; W = W.pNextClockwiseWallTile)
			{
				int y = (int)Mathf.Round((W.transform.position.y - ulc_y) / 2f);
				int x = (int)Mathf.Round((W.transform.position.x - ulc_x) / 2f);
				for(int i = 1; i < 8; ++i)
				{
					int G = (grid_index + i) % 8;
					int ty = y + grid_ds_y[G];
					int tx = x + grid_ds_x[G];
					if(0 <= ty && 0 <= tx && ty < tile_grid.GetLength(0) && tx < tile_grid.GetLength(1))
					{
						if(null != tile_grid[ty, tx] && tile_grid[ty, tx].CheckTilePhysicEnum(TilePhysicEnum.Wall))
						{
							W.pNextClockwiseWallTile = tile_grid[ty, tx];
							grid_index = (G + 4) % 8;
							break;
						}
					}
				}
			}
		}

		//====================================================================
		/// <summary>
		/// Remove all duplicated Tiles
		/// </summary>
		//====================================================================
		public void RemoveDuplicateTiles()
		{
			float _;
			int __, ___;
			GridifyAllTiles(tiles_, out _, out _, out __, out ___, true, false);
		}

		public void UpdateDoors()
		{
			doors_data_.Clear();
			doors_data_.AddRange(GetComponentsInChildren<Door>());

			side_door_packs_count_ = 0;

			List<int> door_pack_saver = new List<int>();

			for(int i = 0; i < doors_data_.Count; i++)
			{
				if(door_pack_saver.Contains(doors_data_[i].pPackIndex) == false)
				{
					door_pack_saver.Add(doors_data_[i].pPackIndex);

					if(doors_data_[i].CheckPathType(PathTypeEnum.SidePath))
					{
						side_door_packs_count_++;
					}
				}
			}

			door_packs_count_ = door_pack_saver.Count;
		}
		#endregion
	} // Chunk class
} // Priterix.LevelGeneration namespace
