/*
 * A grid cell component whose location comes from its transform position. It holds a ground or
 * wall type together with a saved initial copy for restoring, a link to the next wall tile
 * clockwise that RoomComponent walks and extends while carving, and a cached reference to its
 * RoomComponent ancestor. The type also sets the sprite colour, and editor gizmos outline the
 * cell. The *_EventHandler methods wrap reset, snapshot and restore so they can be hooked to
 * events.
 */
using Valrarel;
using Valrarel.Utilities;
using System;
using System.Collections.Generic;
using UnityEngine;
using Priterix.LevelGeneration.Copenhagen;
using Priterix.Utilities;

namespace Priterix.LevelGeneration
{
	[LightComponent]
	public class Tile : MonoBehaviour
	{
		/// <summary>
		/// Gives the step to the successor, or zero without one: a tile at (3,4) linked to (4,4)
		/// gives (1,0).
		/// </summary>
		public Vector2 pMoveToNextWallTileVector
		{
			get
			{
				return next_clockwise_wall_tile_ == null ? Vector2.zero : next_clockwise_wall_tile_.pLocation - pLocation;
			}
		}

		public Tile pNextClockwiseWallTile
		{
			get
			{
				return next_clockwise_wall_tile_;
			}
			set
			{
				next_clockwise_wall_tile_ = value;
			}
		}

		public TilePhysicEnum pInitialTilePhysicEnum
		{
			get
			{
				return initial_tile_physic_enum_;
			}
		}

		public TilePhysicEnum pTilePhysicEnum
		{
			get
			{
				return tile_physic_enum_;
			}
		}

		public TilePhysicEnum pMinimapState
		{
			get
			{
				// The serialized minimap override wins unless it is left NotSetYet, in which case
				// the current physic type is reported.
				if (minimap_state_ == TilePhysicEnum.NotSetYet)
				{
					return tile_physic_enum_;
				}
				return minimap_state_;
			}
		}


		public List<TagPointAsset> pSpawningTags
		{
			get
			{
				return spawning_tags_;
			}
		}

		public bool pCanBeCarved
		{
			get
			{
				return can_be_carved_;
			}
		}

		public bool pSetSprite
		{
			get
			{
				return set_sprite_;
			}
		}

		public Vector2 pLocalLocation
		{
			get
			{
				return transform.localPosition.PositionToLocation();
			}
			set
			{
				transform.localPosition = value.LocationToPosition();
			}
		}

		/// <summary>
		/// Location in world space; pLocalLocation applies the same conversion to the local
		/// position.
		/// </summary>
		public Vector2 pLocation
		{
			get
			{
				return transform.position.PositionToLocation();
			}
			set
			{
				transform.position = value.LocationToPosition();
			}
		}

		public Environment.TileComponent pTileComponent { get; set; }
		public bool pRequiresGeometryPass { get; set; }
		public Environment.TileTypeEnum pTileTypeEnum { get; private set; }

		/// <summary>
		/// Marks the tile for a geometry pass every time its type is set, even when the value does
		/// not change.
		/// </summary>
		public void SetTileType(Environment.TileTypeEnum tile_type_enum)
		{
			pTileTypeEnum = tile_type_enum;
			pRequiresGeometryPass = true;
		}

		/// <summary>
		/// Defaults for a new component; Unity applies serialized values after construction, and
		/// those replace these defaults.
		/// </summary>
		public Tile()
		{
			can_be_carved_ = true;
			set_sprite_ = true;
			pTileTypeEnum = Environment.TileTypeEnum.Nothing;

			minimap_state_ = TilePhysicEnum.NotSetYet;
		}

		static Tile()
		{
			sNormalBorderColor = new Color(1, 1, 1, 0.05f);
			sSelectedBorderColor = new Color(1, 1, 1, 0.2f);
			sGroundColor = new Color(41.0f / 255, 25.0f / 255, 16.0f / 255);
			sWallColor = new Color(0.0f / 255, 88.0f / 255, 126.0f / 255);
			sInvalidColor = Color.red;
			sArrowColor = new Color(1.0f, 80.0f / 255, 0.0f);
		}

		/// <summary>
		/// Ground and wall get their own colours, and every other value, including NotSetYet, shows
		/// the invalid colour. Requires a SpriteRenderer on the same object.
		/// </summary>
		private void UpdateSpriteColor()
		{
			SpriteRenderer sprite_renderer = GetComponent<SpriteRenderer>();
			sprite_renderer.color = tile_physic_enum_ == TilePhysicEnum.Ground ? sGroundColor :
				tile_physic_enum_ == TilePhysicEnum.Wall ? sWallColor : sInvalidColor;
		}

		/// <summary>
		/// Returns the tile to a blank state with no successor, no types, no tags, carving allowed
		/// and no cached container; set_sprite_ and minimap_state_ are kept.
		/// </summary>
		private void ResetTileState()
		{
			next_clockwise_wall_tile_ = null;

			initial_tile_physic_enum_ = TilePhysicEnum.NotSetYet;
			SetTilePhysicEnum(TilePhysicEnum.NotSetYet, refresh_editor_visual: true);

			spawning_tags_.Clear();

			can_be_carved_ = true;
			pTileComponent = null;
			tile_container_ = null;
		}

		/// <summary>
		/// An outline is drawn for every tile, and selection raises its alpha from 0.05 to 0.2.
		/// </summary>
		private void DrawGizmoRectangle(bool is_selected)
		{
			Vector2 location = pLocation;
			Vector3 position = location.LocationToPosition();
			List<Vector3> polygon_vertices = ConstValues.sTileRectangle_Normal;

			GizmosUtility.DrawPolygon(polygon_vertices, position, is_selected ? sSelectedBorderColor : sNormalBorderColor);
		}

		private void DrawNextTileArrow()
		{
		}

		private void DrawLastSelectedTile()
		{
		}

		public RoomComponent pTileContainer
		{
			get
			{
				// Looked up once from the parents and then cached; tiles created by
				// RoomComponent.SetTile sit under its Extra tiles child, so the lookup still
				// reaches the room. ResetTileState and LoadInitialPhysicType clear the cache.
				if (tile_container_ == null)
				{
					tile_container_ = GetComponentInParent<RoomComponent>();
				}
				return tile_container_;
			}
		}

		/// <summary>
		/// Takes an instance from the shared tile prefab handle, parents it, then places it at the
		/// world location and sets its type, which also recolours it.
		/// </summary>
		public static Tile CreateTile(Vector2 tile_location, TilePhysicEnum tile_physic_enum, Transform parent_transform)
		{
			GameObject gameObject = Castle.CargoComponent.sSingleton.pTilePrefabHandle.AcquireInstance(false);
			gameObject.transform.SetParent(parent_transform);
			Tile tile = gameObject.GetComponent<Tile>();
			tile.pLocation = tile_location;
			tile.SetTilePhysicEnum(tile_physic_enum, refresh_editor_visual: true);

			return tile;
		}

		public Vector2 GetNextWallTileLocation()
		{
			// Without a successor this returns the tile's own location, which RoomComponent's
			// carving treats as an error.
			return pNextClockwiseWallTile == null ? pLocation : pNextClockwiseWallTile.pLocation;
		}

		/// <summary>
		/// The format is the type followed by the truncated location, for example Wall[ 3, 4].
		/// </summary>
		public override string ToString()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			sb.Append(tile_physic_enum_.ToString());
			sb.Append("[ ");
			sb.Append((int)pLocation.x);
			sb.Append(", ");
			sb.Append((int)pLocation.y);
			sb.Append("]");
			return sb.ToString();
		}

		/// <summary>
		/// Takes a snapshot of the current type; LoadInitialPhysicType restores it and drops the
		/// cached container.
		/// </summary>
		public void SetInitialPhysicType()
		{
			initial_tile_physic_enum_ = tile_physic_enum_;
		}

		public void LoadInitialPhysicType()
		{
			SetTilePhysicEnum(initial_tile_physic_enum_, refresh_editor_visual: true);

			tile_container_ = null;
		}

		public void SetTilePhysicEnum(TilePhysicEnum tile_physic_enum, bool refresh_editor_visual)
		{
			tile_physic_enum_ = tile_physic_enum;
			if (refresh_editor_visual)
			{
				UpdateSpriteColor();
			}
		}

		public void ResetTileState_EventHandler(object sender, object parameters)
		{
			ResetTileState();
		}

		public void SetInitialPhysicType_EventHandler(object sender, object parameters)
		{
			SetInitialPhysicType();
		}

		public void LoadInitialPhysicType_EventHandler(object sender, object parameters)
		{
			LoadInitialPhysicType();
		}

		/// <summary>
		/// Recolours the sprite whenever serialized values change in the editor.
		/// </summary>
		public void OnValidate()
		{
			UpdateSpriteColor();
		}

		private void OnDrawGizmosSelected()
		{
			DrawGizmoRectangle(is_selected: true);
			DrawNextTileArrow();
			DrawLastSelectedTile();
		}

		private void OnDrawGizmos()
		{
			DrawGizmoRectangle(is_selected: false);
			DrawNextTileArrow();
			DrawLastSelectedTile();
		}

		[SerializeField]
		private Tile next_clockwise_wall_tile_;

		[SerializeField]
		private TilePhysicEnum initial_tile_physic_enum_;
		[SerializeField]
		private TilePhysicEnum tile_physic_enum_;

		[SerializeField]
		[Tooltip("Same as tile physic if not set")]
		private TilePhysicEnum minimap_state_;

		[SerializeField]
		private List<TagPointAsset> spawning_tags_;

		[SerializeField]
		private bool can_be_carved_;
		[SerializeField]
		private bool set_sprite_;

		#region Editor

		private static Color sNormalBorderColor;
		private static Color sSelectedBorderColor;
		private static Color sGroundColor;
		private static Color sWallColor;
		private static Color sInvalidColor;
		private static Color sArrowColor;
		public static Tile sLastTile;

		#endregion Editor

		private RoomComponent tile_container_;
	}
}
