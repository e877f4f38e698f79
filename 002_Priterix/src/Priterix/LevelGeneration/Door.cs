/*
 * Marks a door in a chunk as a list of tiles with a pack index, a door type, path-type flags and a
 * GUID. OnValidate sorts the tiles and derives the facing direction from the first tile's vector
 * toward its next clockwise wall tile. Gizmos outline each tile snapped to the 2-unit grid, in a
 * color chosen by path type. Chunk filters doors on direction, width, type and path flags.
 */
using Valrarel;
using Valrarel.Inspector;
using Valrarel.Utilities;
using System;
using System.Collections.Generic;
using UnityEngine;
using Priterix.Utilities;
using Object = UnityEngine.Object;

namespace Priterix.LevelGeneration
{
	[Serializable]
	[LightComponent]
	public class Door : MonoBehaviour
	{
		#region Private Variables
		[SerializeField]
		[FlagPropertyDrawer]
		PathTypeEnum applicable_path_type_;

		[GUIDPropertyDrawer]
		[SerializeField]
		string door_guid_;

		[SerializeField]
		[HideInInspector]
		DirectionEnum direction_;

		[SerializeField]
		DoorTypeEnum door_type_;

		[SerializeField]
		int pack_index_;

		[SerializeField]
		List<Tile> tiles_;
		#endregion

		#region Private Readonly Static Variables
		static readonly Color sMainNormalBorderColor = new Color(243f / 255f, 206f / 255f, 0f);
		static readonly Color sSideNormalBorderColor = new Color(246f / 255f, 111f / 255f, 223f / 255f);
		static readonly Color sSelectedBorderColor = new Color(1f, 1f, 1f, 1f);
		#endregion

		#region Constructors
		/// <summary>
		/// Each new instance starts as a Both door with a fresh GUID. UpdateGUID can replace the
		/// GUID later.
		/// </summary>
		public Door()
		{
			door_type_ = DoorTypeEnum.Both;
			UpdateGUID();
		}
		#endregion

		#region Public Properties
		public string pDoorGUID { get { return door_guid_; } }
		public DirectionEnum pDirection { get { return direction_; } }
		public DoorTypeEnum pDoorType { get { return door_type_; } }
		public int pPackIndex { get { return pack_index_; } }
		public List<Tile> pTiles { get { return tiles_; } }
		//====================================================================
		/// <returns>true if the path type combination is applicable</returns>
		//====================================================================
		public bool CheckPathType(PathTypeEnum value)
		{
			// Any shared flag counts. For example, MainPath|SidePath tested against a
			// SidePath-only door leaves SidePath, so the result is true.
			PathTypeEnum common_type = value & applicable_path_type_;

			return common_type != PathTypeEnum.None;
		}

		/// <summary>
		/// Width is the raw tile count, so null entries in the list are counted too.
		/// </summary>
		public int DoorWidth { get { return pTiles.Count; } }
		#endregion

		#region Event Handlers
		void OnValidate()
		{
			#region Defensive Programming
			//=================== Sort door tiles
			tiles_.Sort((tile1, tile2) =>
			{
				if(tile1 == null)
				{
					return 1; // tile1 is greater since it is null
				}
				else if(tile2 == null)
				{
					return -1; // tile2 is greater since it is null
				}

				// Tiles are ordered by x+y. For example, (3,5) against (4,5) gives -1, so the
				// first tile sorts earlier.
				return (int)(tile1.pLocation.x - tile2.pLocation.x + tile1.pLocation.y - tile2.pLocation.y);
			});
			#endregion

			#region Calculate direction
			Tile first_door_tile = tiles_.Count > 0 ? tiles_[0] : null;
			if(first_door_tile != null)
			{
				// The direction depends on the tile's next clockwise wall link, which
				// Chunk.UpdateNextWallTiles sets.
				Vector2 direction_vector = first_door_tile.pMoveToNextWallTileVector;
				DirectionEnum door_direction = DirectionEnum.Left;
				if(direction_vector.TryGetDirection(out door_direction) == false)
				{
					Debug.LogError("'" + LogUtility.GetGameObjectFullName(gameObject) + "' is door but its next clock wise wall tile isn't set.\nDoor tiles: " + LogUtility.GetLogReport(tiles_));
				}

				try
				{
					// The door faces the wall-following direction turned 90 degrees
					// counterclockwise. If Rotate90CCW throws, the error is logged and direction_
					// keeps its previous value.
					direction_ = door_direction.Rotate90CCW();
				}
				catch
				{
					Debug.LogError(LogUtility.GetGameObjectFullName(gameObject) + " direction is not valid!");

				}
			}
			#endregion
		}

		void OnDrawGizmos()
		{
			// Only the exact MainPath value gets the main color. A combined MainPath|SidePath
			// value draws in the side color.
			if(applicable_path_type_ == PathTypeEnum.MainPath)
			{
				DrawGizmos(sMainNormalBorderColor);
			}
			else
			{
				DrawGizmos(sSideNormalBorderColor);
			}
		}

		void OnDrawGizmosSelected()
		{
			DrawGizmos(sSelectedBorderColor);
		}

		void DrawGizmos(Color color)
		{
			if(tiles_ != null)
			{
				for(int i = 0; i < tiles_.Count; i++)
				{
					if(tiles_[i] != null)
					{
						Vector3 center_position = tiles_[i].transform.position;
						// This snaps down to a multiple of 2. For example, 5.3 becomes
						// floor(2.65)*2 = 4, and -1 becomes floor(-0.5)*2 = -2.
						center_position.x = Mathf.FloorToInt(center_position.x / 2f) * 2f;
						center_position.y = Mathf.FloorToInt(center_position.y / 2f) * 2f;
						center_position.z = 0f;
						GizmosUtility.DrawRectangle(ConstValues.sTileRectangle, center_position, color);
					}
				}
			}
		}
		#endregion

		#region Public Methods
		public void UpdateGUID()
		{
			door_guid_ = Guid.NewGuid().ToString();
		}

		/// <summary>
		/// Averages the world positions of the non-null tiles only. For example, tiles at (0,0) and
		/// (2,0) give (1,0).
		/// </summary>
		public Vector2 GetTilesAveragePosition()
		{
			Vector2 average_sum_tile_position = Vector2.zero;
			int tiles_count = 0;
			for(int i = 0; i < tiles_.Count; i++)
			{
				if(tiles_[i] != null)
				{
					average_sum_tile_position += (Vector2)tiles_[i].transform.position;
					tiles_count++;
				}
			}

			// With no usable tiles, an error is logged and zero is returned instead of dividing by
			// zero.
			if(tiles_count == 0)
			{
				Debug.LogError(LogUtility.GetGameObjectFullName(gameObject) + " door has tiles not set!");
				return Vector2.zero;
			}

			return average_sum_tile_position / tiles_count;
		}
		#endregion

		#region Local Methods
		public void SetDoorTiles(List<Tile> tiles)
		{
			// The list reference is stored as given, so later changes the caller makes to it show
			// up in this door.
			tiles_ = tiles;
		}
		#endregion
	} // Door class
} // Priterix.LevelGeneration namespace
