/*
 * Builds the scene objects for a generated level: sprite children for walls, ground, roof, shadows
 * and splats, all made through PriterixUtility with the lit whole-area material, plus an ambient
 * light and a fog layer parented under the Matrix singleton. Prefab scattering turns a tile list
 * into a grid of TileSpawnState cells. It then picks random tiles, grows the largest free
 * rectangle around each one, chooses a prefab weighted by chance and fit, and marks that prefab's
 * footprint as blocked. Splat scattering picks random tiles and drops every tile within range of
 * each pick, so splats keep a minimum spacing.
 */
using System.Collections.Generic;
using UnityEngine;
using Priterix.Lighting;
using Priterix.LevelGeneration;
using Priterix.LevelGeneration.Environment;
using Priterix.LevelGeneration.Fog;
using Priterix.MaterialsAndShaders;

using Valrarel;
using Valrarel.Handle;
using Valrarel.Utilities;

namespace Priterix.Utilities
{
	public static class EnvironmentUtility
	{
		public const float kRenderOrderOffsetError = 0.01f;

		#region Environment tiles visuals
		public static Transform AddFrontWallVisual(Sprite sprite, Sprite shadow_sprite, TileComponent tile_component, bool set_as_main_visual, Vector2 offset, bool use_discovery_texture)
		{
			// The wall sits one unit below the tile's origin before the caller's offset is added;
			// offset (0.5, 0) places it at (0.5, -1) under the tile.
			Vector2 actual_offset = new Vector2 (0f,-1f) + offset;

			Transform t = PriterixUtility.CreateSpriteObjectWithDynamicRenderOrder ( "Front wall", sprite, RenderOrderEnum.DEFAULT_Object3D, false, Vector2.zero, Color.white, tile_component.transform, actual_offset, Quaternion.identity, false, false, false, MaterialStaticDataContainer.sSingleton.pSpriteLitWholeAreaInterpolated, use_discovery_texture );

			// The shadow is a child of the wall object, not of the tile, so it moves with the
			// wall.
			if ( shadow_sprite != null )
				AddShadowVisual ( shadow_sprite, t, false );

			if ( set_as_main_visual )
				tile_component.pMainVisualTransform = t;
			
			return t;
		}
		public static Transform AddDiagonalFrontWallVisual(Sprite sprite, Sprite shadow_sprite, TileComponent tile_component, Vector2 direction, Vector2 offset, bool use_discovery_texture)
		{
			// This works out to (direction.x, 2 * min(0, direction.y)) + offset. Direction (1, -1)
			// gives (1, -2), while (1, 1) gives (1, 0), because only downward diagonals shift
			// down.
			Vector2 actual_offset = new Vector2 ( direction.x/2f, Mathf.Min (0f, direction.y) ) * 2f + offset;
			// The sprite flips when the direction components have opposite signs. Mathf.Sign
			// returns 1 for zero, so a zero component never flips. Direction (1, -1) flips and
			// (-1, -1) does not.
			bool flip = Mathf.Sign ( direction.x * direction.y ) < 0;
			Vector2 dynamic_rendre_order_offset = new Vector2 ( 0f, 1f );

			Transform t = PriterixUtility.CreateSpriteObjectWithDynamicRenderOrder ( "Diagonal front wall", sprite, RenderOrderEnum.DEFAULT_Object3D, false, dynamic_rendre_order_offset, Color.white, tile_component.transform, actual_offset, Quaternion.identity, false, flip, false, MaterialStaticDataContainer.sSingleton.pSpriteLitWholeAreaInterpolated, use_discovery_texture );

			// The shadow gets the same flip so it mirrors along with the wall sprite.
			if ( shadow_sprite != null )
				AddShadowVisual ( shadow_sprite, t, flip );

			return t;
		}

		public static Transform AddSideWallVisual(Sprite sprite, Sprite shadow_sprite, Transform parent_transform, int x_direction, Vector2 offset_value, Vector2 dynamic_render_order_offset, bool additional_horizontal_flip, bool use_discovery_texture, bool add_occluder_layer )
		{
			// Walls with a negative x_direction are flipped, and additional_horizontal_flip
			// inverts that choice; x_direction -1 with the extra flip renders unflipped.
			bool flip = x_direction < 0;
			if ( additional_horizontal_flip )
				flip = !flip;

			// The wall is placed x_direction * (1 + offset.x) from the parent, so offset.x pushes
			// it further out on either side: x_direction -1 with offset.x 0.5 gives x -1.5. The
			// flip is applied through the rotation argument, and the flip flag stays false.
			Transform visual_transform = PriterixUtility.CreateSpriteObjectWithDynamicRenderOrder ( "Side wall", sprite, RenderOrderEnum.DEFAULT_Object3D, false, dynamic_render_order_offset, Color.white, parent_transform, new Vector2 ( x_direction * (1f + offset_value.x), offset_value.y ), QuaternionUtility.CreateHorizontalFlipQuaternion ( flip ), false, false, false, MaterialStaticDataContainer.sSingleton.pSpriteLitWholeAreaInterpolated, use_discovery_texture );

			if ( shadow_sprite != null )
				AddShadowVisual ( shadow_sprite, visual_transform, false );

			// The occluder is attached to the SpriteRenderer of the wall object that was just
			// created.
			if ( add_occluder_layer )
			{
				SpriteRenderer s_r = visual_transform.GetComponent<SpriteRenderer>();
				PriterixUtility.CreateOcclusionLayer( s_r, OcclusionMode.Occluder );
			}

			return visual_transform;
		}
		public static Transform AddBackWallVisual(Sprite sprite, Sprite shadow_sprite, Transform parent_transform, Vector2 offset, bool use_discovery_texture, bool add_occluder_layer)
		{
			// This value is passed as the render-order offset, and occluder_position is the local
			// placement. The caller's offset is subtracted here and added there, so the two always
			// sum to (0, -1.02). For example, offset (0, 0.5) gives placement (0, 1.5) and render
			// offset (0, -2.52).
			Vector2 position = new Vector2 ( 0f, -2.02f ) - offset;
			Vector2 occluder_position = new Vector2 ( offset.x, 1f + offset.y );

			Transform visual_transform = PriterixUtility.CreateSpriteObjectWithDynamicRenderOrder ( "Back wall", sprite, RenderOrderEnum.DEFAULT_Object3D, false, position, Color.white, parent_transform, occluder_position, Quaternion.identity, false, false, false, MaterialStaticDataContainer.sSingleton.pSpriteLitWholeAreaInterpolated, use_discovery_texture );

			if ( shadow_sprite != null )
				AddShadowVisual ( shadow_sprite, visual_transform, false );

			if ( add_occluder_layer )
			{
				SpriteRenderer s_r = visual_transform.GetComponent<SpriteRenderer>();
				PriterixUtility.CreateOcclusionLayer( s_r, OcclusionMode.Occluder );
			}

			return visual_transform;
		}
		public static Transform AddDiagonalBackWallVisual(Sprite sprite, Sprite shadow_sprite, Transform parent_transform, Vector2 offset, Vector2 direction, bool use_discovery_texture, bool add_occluder_layer)
		{
			// As in AddBackWallVisual, position feeds the render-order offset and
			// occluder_position the placement. Direction (1, 1) with zero offset gives render
			// offset (0.5, -2) and placement (1, 2); direction (1, -1) gives placement (1, 0),
			// since only upward diagonals shift up by two.
			Vector2 position = new Vector2 ( direction.x/2f, -2f ) - offset;
			Vector2 occluder_position = new Vector2 ( direction.x/2f, Mathf.Max (0f, direction.y) )*2f + offset;
			// This uses the same sign rule as the diagonal front wall: opposite-signed components
			// flip, and the shadow mirrors with the wall.
			bool flip = Mathf.Sign ( direction.x * direction.y ) < 0;

			Transform visual_transform = PriterixUtility.CreateSpriteObjectWithDynamicRenderOrder ( "Back wall", sprite, RenderOrderEnum.DEFAULT_Object3D, false, position, Color.white, parent_transform, occluder_position, Quaternion.identity, false, flip, false, MaterialStaticDataContainer.sSingleton.pSpriteLitWholeAreaInterpolated, use_discovery_texture );

			if ( shadow_sprite != null )
				AddShadowVisual ( shadow_sprite, visual_transform, flip );

			if ( add_occluder_layer )
			{
				SpriteRenderer s_r = visual_transform.GetComponent<SpriteRenderer>();
				PriterixUtility.CreateOcclusionLayer( s_r, OcclusionMode.Occluder );
			}

			return visual_transform;
		}

		public static Transform AddGroundVisual(List<Sprite> ground_sprites, TileComponent tile_component, bool set_as_main_visual, bool use_discovery_texture)
		{
			// One sprite is drawn at random from ground_sprites on each call. It gets a static
			// order in the "UnderObjects" layer rather than the dynamic order the walls use.
			Transform visual_transform = PriterixUtility.CreateSpriteObjectWithStaticRenderOrder ( "Ground", ground_sprites.GetRandomItem(), "UnderObjects", RenderOrderEnum.UNDER_Ground, Color.white, tile_component.transform, Vector2.zero, Quaternion.identity, false, false, false, MaterialStaticDataContainer.sSingleton.pSpriteLitWholeAreaInterpolated, use_discovery_texture );

			if ( set_as_main_visual )
				tile_component.pMainVisualTransform = visual_transform;

			return visual_transform;
		}
		/// <summary>
		/// Roofs are not parented to a tile. They go under the Matrix misc-tiles container, with
		/// Architect.LocationToPosition(x, y) as the position relative to that container.
		/// </summary>
		public static Transform AddRoofVisual(Sprite sprite, int x, int y, bool use_discovery_texture)
		{
			Transform transform = Matrix.sSinglton.pMiscTilesContainerGameObject.transform;
			Vector2 position = Architect.LocationToPosition(x, y);
			Vector2 dynamic_render_order_offset = new Vector2 ( 0f, -1f );

			return PriterixUtility.CreateSpriteObjectWithDynamicRenderOrder ( "Roof", sprite, RenderOrderEnum.DEFAULT_Object3D, false, dynamic_render_order_offset, Color.white, transform, position, Quaternion.identity, false, false, false, MaterialStaticDataContainer.sSingleton.pSpriteLitWholeAreaInterpolated, use_discovery_texture  );
		}

		/// <summary>
		/// The shadow is placed 0.02 below its parent and always passes true for the
		/// discovery-texture argument, whatever the parent wall used. mirror is forwarded as the
		/// flip flag.
		/// </summary>
		public static void AddShadowVisual(Sprite shadow_sprite, Transform parent_transform, bool mirror)
		{
			PriterixUtility.CreateSpriteObjectWithDynamicRenderOrder ( "Shadow", shadow_sprite, RenderOrderEnum.DEFAULT_Object3D, false, Vector2.zero, Color.white, parent_transform, new Vector2 ( 0f, -0.02f ), Quaternion.identity, true, mirror, false, MaterialStaticDataContainer.sSingleton.pSpriteLitWholeAreaInterpolated, true );
		}
		/// <summary>
		/// The splat sits at the parent's origin with a render-order offset 0.01 down and always
		/// uses the discovery texture.
		/// </summary>
		public static void AddFrontWallSplat(Sprite splat_sprite, Transform parent_transform)
		{
			PriterixUtility.CreateSpriteObjectWithDynamicRenderOrder ( "Splat", splat_sprite, RenderOrderEnum.DEFAULT_Object3D, false, new Vector2 ( 0f, -0.01f ), Color.white, parent_transform, Vector2.zero, Quaternion.identity, false, false, false, MaterialStaticDataContainer.sSingleton.pSpriteLitWholeAreaInterpolated, true );
		}
		#endregion
		#region Light by parameters
		/// <summary>
		/// Each call creates another light object under the Matrix singleton; nothing here removes
		/// earlier ones.
		/// </summary>
		public static void AddAmbientLight(Color ambient_light_color, float ambient_light_intensity)
		{		
			Matrix matrix_singleton = Matrix.sSinglton;

			GameObject gameObject = new GameObject("Ambient light");
			gameObject.transform.parent = matrix_singleton.transform;
			
			ValrarelLight valrarelLight = gameObject.AddComponent<ValrarelLight>();
			
			valrarelLight.pAttenuationMode = ValrarelLightAttenuationModeEnum.Ambient;
			valrarelLight.pIntensity = ambient_light_intensity;
			valrarelLight.pColor = ambient_light_color;
		}
		#endregion
		#region Spawning prefabs using parameters
		/// <summary>
		/// Returns the number of prefabs spawned. Spawning stops once only min_not_used_tiles_count
		/// candidates remain, and each pass removes at least the chosen tile from the candidates.
		/// The caller's tiles list is cloned and left unchanged.
		/// </summary>
		public static int SpawnPrefabsInTiles(Transform parent, List<Vector2> tiles, List<PrefabHandleAreaPropbability> prefabs, int min_not_used_tiles_count)
		{
			int res = 0;

			int x_offset;
			int y_offset;
			TileSpawnState[,] tile_map = MakeObjectSpawnTileMap ( tiles, out x_offset, out y_offset );

			List<Vector2> remaining_possible_tiles = tiles.CloneListNonRecursive ();

			while ( remaining_possible_tiles.Count > min_not_used_tiles_count )
			{
				Vector2 location = remaining_possible_tiles.GetRandomItem ( Vector2.zero );
				remaining_possible_tiles.Remove ( location );

				// The returned rect is relative to location; a zero-size rect means the tile
				// alone.
				Rect available_area = GetEmptyAreaAroundTile ( location, tile_map, x_offset, y_offset );

				PrefabHandleAreaPropbability prefab_handle_area_probability = GetRandomPrefabHandle ( prefabs, available_area );

				if ( prefab_handle_area_probability != null )
				{
					SpawnPrefab ( parent, prefab_handle_area_probability.pPrefabHandle, location );

					// The covered tiles become blocked in the grid, so later areas cannot overlap
					// this prefab.
					SetAreaAsNotAvailable ( tile_map, remaining_possible_tiles, location, prefab_handle_area_probability.pRequiredArea, x_offset, y_offset );

					res++;
				}
				else
				{
					// A tile that fit no prefab stays usable as part of its neighbours' areas. It
					// is already out of the candidate list, so it is never tried as a spawn point
					// again.
					SetTileMapState ( tile_map, x_offset, y_offset, location, TileSpawnState.PossibleArea );
				}
			}

			return res;
		}
		
		private static void SetAreaAsNotAvailable(TileSpawnState[,] tile_map, List<Vector2> possible_spawn_points, Vector2 location, Rect area, int x_offset, int y_offset)
		{
			// Rect is a struct, so this shift changes only a copy and leaves the prefab's
			// pRequiredArea untouched; it turns the tile-relative area into grid locations.
			area.position += location;

			// Both bounds are inclusive, matching GetEmptyAreaAroundTile, where a zero-size rect
			// stands for one tile. An area spanning x -1..1 at location (5, 2) blocks tiles 4, 5
			// and 6 in row 2.
			for ( int x = (int)area.xMin; x <= area.xMax; x++ )
				for ( int y = (int)area.yMin; y <= area.yMax; y++ )
				{
					SetTileMapState ( tile_map, x_offset, y_offset, x, y, TileSpawnState.NotAvailable );
				}

			possible_spawn_points.RemoveAll ( delegate(Vector2 point) {
				return area.Contains ( point, true );
			});
		}
		
		private static void SpawnPrefab(Transform parent, PrefabInstantiatorHandle prefab_handle, Vector2 location)
		{
			// SetParent keeps the world position by default, and the position set next is a world
			// position from Architect.LocationToPosition, so the final placement does not depend
			// on the parent.
			GameObject gameobject = prefab_handle.AcquireInstance ();
			gameobject.transform.SetParent ( parent );
			gameobject.transform.position = Architect.LocationToPosition ( location );
		}

		/// <summary>
		/// These are the grid cell states. The area search tests only for NotAvailable, so
		/// PossibleArea and PossibleSpawnPoint both count as free. NotAvailable is 0, the enum's
		/// default value.
		/// </summary>
		private enum TileSpawnState
		{
			NotAvailable = 0,
			PossibleArea = 1,
			PossibleSpawnPoint = 2,
		}
		
		/// <summary>
		/// Shifts a location by the offsets from MakeObjectSpawnTileMap to get an array index.
		/// Anything outside the grid reads as NotAvailable, so the grid edge acts as a wall for
		/// area growth.
		/// </summary>
		private static TileSpawnState GetTileMapState(TileSpawnState[,] tile_map, int x_offset, int y_offset, int location_x, int location_y)
		{
			int x = location_x + x_offset;
			int y = location_y + y_offset;

			if ( x >= 0 && x < tile_map.GetLength ( 0 ) && y >= 0 && y < tile_map.GetLength ( 1 ) )
				return tile_map[x, y];

			// Else,
			return TileSpawnState.NotAvailable;
		}
		/// <summary>
		/// The casts truncate toward zero, so a location of -0.5 reads cell 0.
		/// </summary>
		private static TileSpawnState GetTileMapState(TileSpawnState[,] tile_map, int x_offset, int y_offset, Vector2 tile_location)
		{
			return GetTileMapState ( tile_map, x_offset, y_offset, (int)tile_location.x, (int)tile_location.y );
		}

		private static void SetTileMapState(TileSpawnState[,] tile_map, int x_offset, int y_offset, Vector2 tile_location, TileSpawnState state)
		{
			SetTileMapState ( tile_map, x_offset, y_offset, (int)tile_location.x, (int)tile_location.y, state );
		}
		/// <summary>
		/// Writes that fall outside the grid are ignored silently.
		/// </summary>
		private static void SetTileMapState(TileSpawnState[,] tile_map, int x_offset, int y_offset, int location_x, int location_y, TileSpawnState state)
		{
			int x = location_x + x_offset;
			int y = location_y + y_offset;
			if ( x >= 0 && x < tile_map.GetLength ( 0 ) && y >= 0 && y < tile_map.GetLength ( 1 ) )
				tile_map[x, y] = state;
		}
		
		/// <summary>
		/// Weights each fitting prefab by its chance times its fit quality, which is the share of
		/// available size, as given by GetSize, that the prefab leaves unused. Available size 6 and
		/// required size 2 give a fit of 2/3, so chance 0.3 weighs 0.2. A prefab that fills the
		/// area exactly weighs 0. A prefab that does not fit is listed as 0, so indices stay
		/// aligned with prefabs.
		/// </summary>
		private static PrefabHandleAreaPropbability GetRandomPrefabHandle(List<PrefabHandleAreaPropbability> prefabs, Rect available_area)
		{
			float available_area_size = available_area.GetSize ();

			// This flag looks only at the pChance of fitting prefabs, not at the final weight, so
			// it can be true while every weight is 0.
			bool has_positive_chance = false;

			List<float> possibilties = new List<float> ();

			for ( int i=0 ; i < prefabs.Count ; i++ )
			{
				PrefabHandleAreaPropbability prefab_handle_area_probability = prefabs[i];
				if ( available_area.Contains ( prefab_handle_area_probability.pRequiredArea, true ) )
				{
					if ( prefab_handle_area_probability.pChance > 0 )
						has_positive_chance = true;
					
					float prefab_required_area_size = prefab_handle_area_probability.pRequiredArea.GetSize ();

					float fit_quality = (available_area_size - prefab_required_area_size) / available_area_size;

					possibilties.Add ( prefab_handle_area_probability.pChance * fit_quality );
				}
				else
				{
					possibilties.Add ( 0 );
				}
			}

			// If none of the prefabs fit, and all of the choices are net even to be taken in concideration - return null.
			if ( !has_positive_chance )
				return null;

			// Else,
			int random_index = RandomUtility.GetRandomIndexByIndipendentChances ( possibilties );
			
			// A negative index from the picker is also turned into null.
			return random_index >= 0 ? prefabs[random_index] : null;
		}

		/// <summary>
		/// Builds a grid over the min and max of tiles as found by CalculateMinMax. The offsets are
		/// the negated minimum, so the minimum maps to index 0: tiles (-2, 3) and (1, 5) give
		/// offsets (2, -3), a 4 by 3 grid, and tile (1, 5) at index (3, 2). Every cell starts
		/// NotAvailable and only listed tiles become PossibleSpawnPoint, so gaps inside the box
		/// stay blocked. An empty list leaves min and max at zero, which gives one blocked cell.
		/// </summary>
		private static TileSpawnState[,] MakeObjectSpawnTileMap(List<Vector2> tiles, out int x_offset, out int y_offset)
		{
			bool s = true;
			Vector2 min = Vector2.zero;
			Vector2 max = Vector2.zero;

			for ( int i=0 ; i < tiles.Count ; i++ )
			{
				MathUtility.CalculateMinMax ( tiles[i], ref min, ref max, ref s );
			}

			x_offset = (int) -min.x;
			y_offset = (int) -min.y;

			int size_x = (int) (max.x - min.x) + 1;
			int size_y = (int) (max.y - min.y) + 1;

			TileSpawnState[,] tile_map = new TileSpawnState[size_x, size_y];
			for ( int x=0 ; x < size_x ; x++ )
				for ( int y=0 ; y < size_y ; y++ )
					tile_map[x, y] = TileSpawnState.NotAvailable;
			
			for ( int i=0 ; i < tiles.Count ; i++ )
			{
				Vector2 loc = tiles[i];
				SetTileMapState ( tile_map, x_offset, y_offset, loc, TileSpawnState.PossibleSpawnPoint );
			}

			return tile_map;
		}
		
		/// <summary>
		/// Grows a rect, relative to tile, one unit at a time by cycling Left, Up, Right and Down.
		/// Each step checks every cell of the grown rect. If any cell is NotAvailable, that
		/// direction is closed for good; otherwise the rect is expanded. The search stops when all
		/// four directions are closed. If the tile itself is NotAvailable, every first check fails
		/// and a zero-size rect is returned. With only the left and right neighbours free, the
		/// result spans x -1..1 and y 0..0.
		/// </summary>
		private static Rect GetEmptyAreaAroundTile(Vector2 tile, TileSpawnState[,] tile_map, int x_offset, int y_offset)
		{
			List<DirectionEnum> unclosed_directions = new List<DirectionEnum> ()
			{
				DirectionEnum.Left,
				DirectionEnum.Up,
				DirectionEnum.Right,
				DirectionEnum.Down,
			};
			int unclosed_directions_index = -1;

			Rect area = new Rect (Vector2.zero, Vector2.zero);

			while ( unclosed_directions.Count > 0f )
			{
				// Advances round-robin through the directions; the modulo keeps the index valid
				// after a direction has been removed.
				unclosed_directions_index = (unclosed_directions_index + 1) % unclosed_directions.Count;
				DirectionEnum test_direction = unclosed_directions[unclosed_directions_index];
				
				// Expand the area
				
				int min_x;
				int min_y;
				int max_x;
				int max_y;
				GetRectExpandingNewArea ( area, test_direction, out min_x, out min_y, out max_x, out max_y );
				
				bool conflict_found = false;
				for ( int x = min_x; x <= max_x && !conflict_found; x++ )
					for ( int y = min_y; y <= max_y && !conflict_found; y++ )
					{
						// The tile's location is added here, so area coordinates stay relative to
						// the tile.
						if ( GetTileMapState ( tile_map, x_offset, y_offset, (int)tile.x + x, (int)tile.y + y ) == TileSpawnState.NotAvailable )
						{
							unclosed_directions.Remove ( test_direction );
							conflict_found = true;
						}
					}

				if ( !conflict_found )
				{
					area = area.Expand ( test_direction, 1f );
				}
			}

			return area;
		}
		/// <summary>
		/// Outputs the inclusive cell bounds the rect would have after growing one unit toward
		/// direction. These bounds cover the old area plus the new strip, so the caller rechecks
		/// the whole rect. For a zero rect and Left, this gives x -1..0 and y 0..0. Up raises yMax
		/// and Down lowers yMin.
		/// </summary>
		private static void GetRectExpandingNewArea(Rect area, DirectionEnum direction, out int min_x, out int min_y, out int max_x, out int max_y)
		{
			switch ( direction )
			{
				case DirectionEnum.Left:
				{
					min_x = (int) area.xMin - 1; min_y = (int) area.yMin;
					max_x = (int) area.xMax;     max_y = (int) area.yMax;
					break;
				}
				case DirectionEnum.Right:
				{
					min_x = (int) area.xMin;     min_y = (int) area.yMin;
					max_x = (int) area.xMax + 1; max_y = (int) area.yMax;
					break;
				}
				case DirectionEnum.Up:
				{
					min_x = (int) area.xMin;     min_y = (int) area.yMin;
					max_x = (int) area.xMax;     max_y = (int) area.yMax + 1;
					break;
				}
				case DirectionEnum.Down:
				{
					min_x = (int) area.xMin;     min_y = (int) area.yMin - 1;
					max_x = (int) area.xMax;     max_y = (int) area.yMax;
					break;
				}
				default:
				{
					throw new System.ArgumentOutOfRangeException ( "direction" );
				}
			}
		}
		#endregion
		#region Handle splats
		/// <summary>
		/// Splats only rooms whose EnvironmentMatrixPassTileContainerData has pSpawnTileSplat set;
		/// rooms without that data are skipped. Each room's splats are parented to the room, and
		/// the per-room counts are summed.
		/// </summary>
		public static int HandleSplatsInTileContainers(int splat_range, int min_not_splated_tiles_count, System.Predicate<Tile> tile_find_predicate, List<PrefabHandleProbabilityPair> splats)
		{
			int spawned_count = 0;

			for ( int i=0 ; i < Matrix.sSinglton.pRooms.Count ; i++ )
			{
				RoomComponent room = Matrix.sSinglton.pRooms[i];
				
				EnvironmentMatrixPassTileContainerData data = room.pDataCollection.GetData<EnvironmentMatrixPassTileContainerData> ();
				if ( data != null && data.pSpawnTileSplat )
				{
					List<Tile> tiles = room.FindTiles ( tile_find_predicate );

					spawned_count += HandleSplatsOnTiles ( room.transform, tiles, splats, splat_range, min_not_splated_tiles_count );
				}
			}

			return spawned_count;
		}
		/// <summary>
		/// Repeatedly picks a random tile, spawns one splat there and removes every tile within
		/// splat_range of it, including the chosen tile at distance 0. This continues until at most
		/// min_not_splated_tiles_count tiles remain, and it shrinks the caller's list in place.
		/// With range 2, picking (0, 0) removes (2, 0) and (1, 1) but keeps (2, 1), whose squared
		/// distance is 5.
		/// </summary>
		public static int HandleSplatsOnTiles(Transform splat_parent_transform, List<Tile> tiles, List<PrefabHandleProbabilityPair> splats, int splat_range, int min_not_splated_tiles_count)
		{
			int spawned_count = 0;

			// This is the weight total for the roulette pick in SpawnSplat.
			float splats_probability_value_sum = 0f;
			for ( int i=0 ; i < splats.Count ; i++ )
				splats_probability_value_sum += splats[i].pPair2;

			// Comparing squared distances avoids a square root per tile; the bound is inclusive.
			float squared_splat_tange = splat_range * splat_range;

			while ( tiles.Count > min_not_splated_tiles_count )
			{
				Tile tile = tiles.GetRandomItem ();
				Vector2 tile_location = tile.pLocation;

				SpawnSplat ( splat_parent_transform, tile, splats, splats_probability_value_sum );
				spawned_count++;

				for ( int i=0 ; i < tiles.Count ; i++ )
				{
					Tile t = tiles[i];
					if ( (t.pLocation - tile_location).sqrMagnitude <= squared_splat_tange )
					{
						// Stepping i back after RemoveAt re-reads the element that shifted into
						// slot i.
						tiles.RemoveAt ( i );
						i--;
					}
				}
			}

			return spawned_count;
		}
		
		private static void SpawnSplat(Transform splat_parent_transform, Tile tile, List<PrefabHandleProbabilityPair> splats, float splats_probability_value_sum)
		{
			// A roulette pick: weights are subtracted in order until the remainder fits within the
			// current weight. With weights 1 and 3 and a draw of 2.5, 2.5 > 1 leaves 1.5, and 1.5
			// <= 3 selects index 1.
			float random_value = Random.Range ( 0f, splats_probability_value_sum ); // random, between 0 and sum
			int splat_i = 0;
			for ( ; random_value > splats[splat_i].pPair2 ; random_value -= splats[splat_i].pPair2, splat_i++ ) ; // searches for the one that is fit.

			PrefabHandle prefab_handle = splats[splat_i].pPair1;
			GameObject gameobject = prefab_handle.AcquireInstance ();
			gameobject.transform.SetParent ( splat_parent_transform );
			// Scatters the splat up to one unit from the tile's position on each axis, since
			// (Random.value - 0.5) * 2 spans -1 to 1; z stays at the tile's value.
			gameobject.transform.position = tile.transform.position + new Vector3 ( Random.value - 0.5f, Random.value - 0.5f, 0f ) * 2f;
		}
		#endregion

		/// <summary>
		/// Does nothing when fog is disabled. Otherwise it creates a container under the Matrix
		/// singleton and initialises its FogLayer from the parameters and the Matrix tile map.
		/// </summary>
		public static void AddFogLayer(FogParameters fog_parameters)
		{
			if ( !fog_parameters.pIsEnabled )
				return;

			GameObject gameObject = new GameObject("Fog Layer Container");
			gameObject.transform.parent = Matrix.sSinglton.transform;

			FogLayer fogLayer = gameObject.AddComponent<FogLayer>();
			fogLayer.InitializeFogLayer(fog_parameters, Matrix.sSinglton.pTileMap);
		}
	}
}
