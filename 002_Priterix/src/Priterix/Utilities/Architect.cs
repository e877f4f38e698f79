/*
 * Static helpers for level generation and runtime code, mostly extension methods, that read shared
 * state from Matrix.sSinglton, CargoComponent.sSingleton and GameManagerComponent.sSingleton. They
 * convert between world positions and tile locations, where one location equals two position
 * units, query the tile map, size doors, and find rooms and doors. Several methods do no work when
 * called. They subscribe lambdas to LevelDesignParameters events or to the Copenhagen loader's
 * layout-handled callback, so they must be called before those events fire. The placement methods
 * pair a choose callback, which reserves a layout point, with a done callback, which spawns the
 * prefab there.
 */
using UnityEngine;
using Priterix.LevelGeneration;
using Valrarel.Utilities;
using System.Collections.Generic;
using System;
using Valrarel.Handle;
using Valrarel;
using Priterix.LevelGeneration.KeyMaker;
using Priterix.Inventory;
using Priterix.Player;
using Priterix.LevelGeneration.Copenhagen;
using Priterix.LevelGeneration.Environment;
using Priterix.Castle;
using Priterix.GameManager;
using Valrarel.Data;

namespace Priterix.Utilities
{
	public static class Architect
	{
		/// <summary>
		/// Adds loader_type only when Matrix has at least one data loader of that type. A null or
		/// empty lookup leaves the list unchanged, and duplicates are not checked, so calling twice
		/// with a present type adds it twice.
		/// </summary>
		public static void AddDependencyIfExists( this List<Type> dependency_list, Type loader_type )
		{
			List<MatrixPassDataLoaderBase> loaders = Matrix.sSinglton.FindDataLoaders( loader_type );

			if ( loaders != null && loaders.Count > 0 )
			{
				dependency_list.Add( loader_type );
			}
		}
		
		/// <summary>
		/// Returns the step between consecutive door tiles. A Left or Right door steps its tiles
		/// along y (0,1) and an Up or Down door steps along x (1,0). Any other enum value throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		public static Vector2 GetDoorTilesDirectionVector(this DirectionEnum door_direction)
		{
			switch (door_direction)
			{
				case DirectionEnum.Left:
				case DirectionEnum.Right:
					return new Vector2( 0, 1 );

				case DirectionEnum.Up:
				case DirectionEnum.Down:
					return new Vector2( 1, 0 );

				default:
					throw new ArgumentOutOfRangeException( nameof( door_direction ) );
			}
		}
		public static int GetRandomDoorWidth( this LevelDesignParameters parameters, int source_side_width, int target_side_width )
		{
			// The smaller of the two side widths is passed with 0 to the range's GetRandomInt. For
			// example, sides of 5 and 3 pass 3.
			int door_width = parameters.pProceduralParameters.pDoorsWidthRange.GetRandomInt( 0, Mathf.Min( source_side_width, target_side_width ) );
			
			return door_width;
		}
		public static int GetRandomDoorStartIndex(int total_width, int door_width)
		{
			// Unity's int Random.Range excludes its max, so the start falls in
			// 0..total_width-door_width. With total 6 and door 2 the start is 0..4, and a start of
			// 4 still ends the door at index 5.
			return UnityEngine.Random.Range( 0, total_width - door_width + 1 );
		}


		//POSITION to LOCATION
		public static float DistanceLocationToPosition( float distance ) => distance * 2f;
		/// <summary>
		/// Halves a distance because one location spans two position units. For example, a radius
		/// of 3 becomes 1.5 locations.
		/// </summary>
		public static float DistancePositionToLocation( float distance ) => distance / 2f;

		/// <summary>
		/// Scales both axes by two, so location (3,4) becomes position (6,8).
		/// </summary>
		public static Vector2 LocationToPosition( float x, float y ) => new Vector2( x * 2f, y * 2f );
		public static Vector2 LocationToPosition( this Vector2 location ) => location * 2f;

		/// <summary>
		/// Halves each axis and rounds to the nearest whole location. Mathf.Round sends .5 to the
		/// even integer, so position (5,7) becomes (2.5,3.5) and then (2,4).
		/// </summary>
		public static Vector2 PositionToLocation( this Vector2 position ) => new Vector2( Mathf.Round( position.x / 2f ), Mathf.Round( position.y / 2f ) );
		/// <summary>
		/// The z component is dropped by the Vector2 cast before converting.
		/// </summary>
		public static Vector2 PositionToLocation( this Vector3 position ) => PositionToLocation( (Vector2)position );
		/// <summary>
		/// Shifts the origin back half a location before scaling, then doubles the size. Location
		/// rect (3,4,2,1) becomes position rect (5,7,4,2).
		/// </summary>
		public static Rect LocationToPosition( this Rect area )
		{
			float x = ( area.x - 0.5f ) * 2f;
			float y = ( area.y - 0.5f ) * 2f;

			float width = area.width * 2f;
			float height = area.height * 2f;

			return new Rect( x, y, width, height );
		}
		/// <summary>
		/// Halves and rounds every field without a half-location shift. Position rect (6,8,4,2)
		/// becomes (3,4,2,1).
		/// </summary>
		public static Rect PositionToLocation(this Rect area )
		{
			float x = Mathf.Round( area.x / 2f );
			float y = Mathf.Round( area.y / 2f );

			float width = Mathf.Round( area.width / 2f );
			float height = Mathf.Round( area.height / 2f );

			return new Rect( x, y, width, height );
		}


		//Tile
		public static bool IsTileLocationInMapArea(int x, int y, int map_width, int map_height)
		{
			// Uses half-open bounds, so with map_width 10 the valid x values are 0..9.
			return x >= 0 && x < map_width && y >= 0 && y < map_height;
		}
		public static Tile GetNeighborTile( Tile[][] tile_map, int x, int y, Vector2 direction )
		{
			// The direction components are truncated by the int cast, so a component of 0.9 adds
			// no offset.
			int target_x = x + (int)direction.x;
			int target_y = y + (int)direction.y;

			return tile_map.FindTile( target_x, target_y );
		}
		/// <summary>
		/// Tests every cell of a (2*x_margin+1) by (2*y_margin+1) window centered on (x,y),
		/// including the center itself. It returns true at the first cell whose FindTile result
		/// satisfies the predicate.
		/// </summary>
		public static bool CheckBeingAroundTile(int x, int y, int x_margin, int y_margin, Predicate<Tile> target_neigbor_condition)
		{
			Matrix matrix = Matrix.sSinglton;

			Tile[][] tile_map = matrix.pTileMap; ;
			int width = matrix.pMapWidth;
			int height = matrix.pMapHeight;

			bool has_condition = false;

			// The outer loop also checks has_condition because the break below only leaves the
			// inner loop.
			for ( int i = -x_margin; i <= x_margin && has_condition == false; i++ )
			{
				for ( int j = -y_margin; j <= y_margin && has_condition == false; j++ )
				{
					Tile target_neigbor_tile = tile_map.FindTile( x + i, y + j );

					if ( target_neigbor_condition( target_neigbor_tile ) )
					{
						has_condition = true;

						break;
					}
				}
			}

			return has_condition;
		}

		//TileContainer
		//Material Properties
		public static float GetTileContainerShaderUV( this RoomComponent tile_container )
		{
			// A null room yields -1, which lies outside the 0..1 span produced below.
			if (tile_container == null)
			{
				return -1;
			}

			// Centers each room id in its own slice of the 0..1 range. With 4 rooms, id 2 gives
			// (2+0.5)/4 = 0.625.
			return ( tile_container.pTileContainerID + 0.5f ) / Matrix.sSinglton.pRooms.Count;
		}

		//Path Controlled Tile Containers
		public static int GetSelectedTileContainerIndexAtPath(int path_length, float connection_location_float)
		{
			// Maps a 0..1 fraction to an index along the path. A fraction of exactly 1 is
			// special-cased because 1*path_length would be one past the end. With length 5, 0.5
			// gives 2, 0.99 gives 4 and 1 gives 4.
			int selected_index = connection_location_float == 1 ? path_length - 1 : (int)(connection_location_float * path_length);

			return selected_index;
		}
		public static int SelectTileContainerIndexAtPath(int path_length, RangeValue location_range)
		{
			// Draws a random fraction from the range and maps it with the same rule as
			// GetSelectedTileContainerIndexAtPath.
			float connection_location_float = location_range.GetRandomFloat();
			int selected_index = GetSelectedTileContainerIndexAtPath( path_length, connection_location_float );

			return selected_index;
		}
		public static void GetTileContainersIndexRangeAtPath(int path_length, RangeValue location_range, out int min_index, out int max_index)
		{
			// The range bounds are mapped, not random draws. A range of 0.3..1 on a path of length
			// 10 gives min 3 and max 9.
			min_index = GetSelectedTileContainerIndexAtPath( path_length, location_range.pLowerBound );
			max_index = GetSelectedTileContainerIndexAtPath( path_length, location_range.pUpperBound );
		}

		//Positioning
		public static Vector2 GetPixelPerfected(Vector2 position)
		{
			// Each axis goes through MathUtility.RoundMultiplyOf with a step of 1/25 (0.04)
			// separately. Vector2 is a struct, so the caller's value is unchanged.
			position.x = MathUtility.RoundMultiplyOf( position.x, 1f / 25f );
			position.y = MathUtility.RoundMultiplyOf( position.y, 1f / 25f );

			return position;
		}


		//Runtime Arrange
		//Arrange - Layout
		public static List<Tile> GetTilesAroundPosition(Vector2 position, float radius, Predicate<Tile> predicate = null)
		{
			// The radius is converted to whole location cells, rounded up, so the square scan
			// covers the whole circle. The filter then keeps only tiles within the true world
			// distance. A radius of 3 becomes 1.5 and then 2 cells on each side.
			Vector2 tile_location = PositionToLocation( position );
			int max_tile_distance = Mathf.CeilToInt( DistancePositionToLocation( radius ) );

			Predicate<Tile> filter;

			if ( predicate == null )
			{
				// Compares the tile's transform position with a strict less-than, so a tile
				// exactly at radius is excluded.
				filter = ( t ) => Vector2.Distance( t.transform.position, position ) < radius;
			}
			else
			{
				// The caller's predicate runs first, and the distance check is skipped when it
				// fails.
				filter = ( t ) => predicate( t ) && Vector2.Distance( t.transform.position, position ) < radius;
			}

			return GetTilesAroundTile( tile_location, max_tile_distance, max_tile_distance, filter );
		}
		/// <summary>
		/// Here the radii are in locations, not position units. The predicate is passed on
		/// unchanged and is invoked for every non-null tile in the window, so it must be supplied.
		/// </summary>
		public static List<Tile> GetTilesAroundPosition(Vector2 position, int area_x_radius, int area_y_radius, Predicate<Tile> predicate )
		{
			Vector2 tile_location = PositionToLocation( position );

			return GetTilesAroundTile( tile_location, area_x_radius, area_y_radius, predicate );
		}
		/// <summary>
		/// Scans the window column by column, x outer and y inner, which is the order of the
		/// results. Cells outside the map and empty cells are skipped. The tile map is indexed
		/// [x][y].
		/// </summary>
		public static List<Tile> GetTilesAroundTile( Vector2 tile_location, int area_x_radius, int area_y_radius, Predicate<Tile> predicate )
		{
			Tile[][] tile_map = Matrix.sSinglton.pTileMap;

			int width = TileExtensions.GetMapWidth( tile_map );
			int height = TileExtensions.GetMapHeight( tile_map );

			List<Tile> requested_tiles = new List<Tile>();

			//First axis
			for ( int i = -area_x_radius; i <= area_x_radius; i++ )
			{
				//Second axis
				for ( int j = -area_y_radius; j <= area_y_radius; j++ )
				{
					// The float location is truncated toward zero by the int cast before the
					// offset is added.
					int tile_x = (int)tile_location.x + i;
					int tile_y = (int)tile_location.y + j;

					///Check if is inside the map
					if (IsTileLocationInMapArea( tile_x, tile_y, width, height ))
					{
						Tile tile = tile_map[tile_x][tile_y];

						//Check if there is any tile there
						if ( tile ==null || predicate( tile ) == false)
						{
							continue;
						}

						requested_tiles.Add( tile );
					}
				}
			}

			return requested_tiles;
		}


		/// <summary>
		/// Linear search that returns the first generator whose pGUID equals guid by ordinal string
		/// equality, or null if there is none.
		/// </summary>
		public static RoomGeneratorAsset GetTileContainerGenerator( this List<RoomGeneratorAsset> tile_container_generators, string guid )
		{
			for ( int i = 0; i < tile_container_generators.Count; i++ )
			{
				if (tile_container_generators[i].pGUID == guid)
				{
					return tile_container_generators[i];
				}
			}

			return null;
		}


		/// <summary>
		/// Deferred: runs each time OnMatrixStructureCreated fires. It takes the first GUID
		/// returned by ReplaceTileContainers, so at least one replacement must be returned. It then
		/// hands that room's generator capsule and data collection to the callback.
		/// </summary>
		public static void ReplaceLevelTileContainer(LevelDesignParameters level_design_parameters, RoomGeneratorAsset source_tile_container_generator_asset, RoomGeneratorAsset target_tile_container_generator_asset, TileContainerOperationDelegate new_tile_container_action)
		{
			CargoComponent cargo = CargoComponent.sSingleton;

			level_design_parameters.OnMatrixStructureCreated += ( structure ) =>
			{
				string new_tile_container_guid = structure.ReplaceTileContainers( source_tile_container_generator_asset, target_tile_container_generator_asset, true )[0];
				int new_room_id = structure.TileContainerDynamicGUIDToTileContainerID( new_tile_container_guid );

				new_tile_container_action( structure.GetTileContainerGeneratorCapsule( new_room_id ), structure.GetTileContainerDataCollection( new_room_id ) );
			};
		}
		/// <summary>
		/// Adds a room built from the cargo's item generator to the structure held in the
		/// procedural parameters. It then queues placement of the item at the cargo's item spawning
		/// tag inside that new room. The returned dynamic GUID identifies the room for later
		/// lookups.
		/// </summary>
		public static string AddItemTileContainerToLevel(LevelDesignParameters level_design_parameters, LayoutChoosePriority layout_priority, InventoryItemHandle inventory_item, RoomPlacementOptionParameters[] placement_options, TileContainerLoadedDelegate tile_container_loaded_callback, string owner_text, Action<GameObject> spawned_callback = null)
		{
			RoomGeneratorAsset item_tile_container_generator = CargoComponent.sSingleton.pItemTileContainerGeneratorAsset;
			
			string room_dynamic_guid = level_design_parameters.pProceduralParameters.pStructure.pRooms.AddRoom( item_tile_container_generator, true, placement_options, owner_text );

			Architect.PutPrefabInRoom( level_design_parameters, room_dynamic_guid, layout_priority, CargoComponent.sSingleton.pItemRoomSpawningTag, inventory_item, null, spawned_callback );

			return room_dynamic_guid;
		}
		public static void AddItemTileContainerToLevel(LevelDesignParameters level_design_parameters, LayoutChoosePriority priority, InventoryItemHandle inventory_item, TileContainerLoadedDelegate tile_container_loaded_callback, string owner_text, Action<GameObject> spawned_callback = null)
		{
			// The five options share the 0.3..1 range and the additive flag and differ only in
			// their first argument, -1 through 3.
			RoomPlacementOptionParameters[] placement_options = new RoomPlacementOptionParameters[]
			{
				new RoomPlacementOptionParameters
				(
					-1, 
					new RangeValue( 0.3f, 1f ), 
					is_additive: true
				),
				new RoomPlacementOptionParameters
				(
					0, 
					new RangeValue( 0.3f, 1f ), 
					is_additive: true
				),
				new RoomPlacementOptionParameters
				(
					1,
					new RangeValue( 0.3f, 1f ), 
					is_additive: true
				),
				new RoomPlacementOptionParameters
				(
					2,
					new RangeValue( 0.3f, 1f ), 
					is_additive: true
				),
				new RoomPlacementOptionParameters
				(
					3,
					new RangeValue( 0.3f, 1f ), 
					is_additive: true
				)
			};


			// The new room's GUID returned by the other overload is discarded here.
			AddItemTileContainerToLevel( level_design_parameters, priority, inventory_item, placement_options, tile_container_loaded_callback, owner_text, spawned_callback );			
		}


		/// <summary>
		/// Deferred: on each OnMatrixStructureCreated event, the room built from the given asset
		/// receives the same data instance.
		/// </summary>
		public static void AddDataToTileContainer(LevelDesignParameters level_design_parameters, RoomGeneratorAsset tile_container_generator_asset, TileContainerDataBase data )
		{
			level_design_parameters.OnMatrixStructureCreated += ( structure ) =>
			{
				int room_id = structure.TileContainerGeneratorAssetToTileContainerID( tile_container_generator_asset );

				TileContainerDataCollection data_collection = structure.GetTileContainerDataCollection( room_id );
				data_collection.AddData( data );
			};
		}

		//Start Level
		public static void LoadPlayersAt( List<Vector2> players_start_position, bool initialize_level_start )
		{
			// Each start position is paired with the player at the same index, so the player list
			// must be at least as long as the position list. Players beyond the count are left
			// untouched.
			List<PlayerBase> players = GameManagerComponent.sSingleton.GetPlayers( true );

			for ( int i = 0; i < players_start_position.Count; i++ )
			{
				Vector2 spawn_position = players_start_position[i];

				PlayerBase player = players[i];
				player.gameObject.SetActive( true );

				if ( initialize_level_start )
				{
					player.Initialize_LevelStart();
				}

				// The position is assigned after activation and after the optional
				// Initialize_LevelStart call.
				player.transform.position = spawn_position;
			}
		}

		//Doors
		private static void CloseTileContainerDoors(int tile_container_id, bool is_immediate, bool set_lock, bool is_locked)
		{
			// Shared body of the public overloads. When set_lock is true, each door's lock is set
			// before that door is closed.
			List<DoorComponentBase> doors = GetRoomDoors( tile_container_id );

			for ( int i = 0; i < doors.Count; i++ )
			{
				if ( set_lock )
				{
					doors[i].SetLock( is_locked );
				}
				doors[i].CloseDoor( is_immediate );
			}
		}
		public static void CloseTileContainerDoors(int tile_container_id, bool is_immediate )
		{
			// Closes the doors without changing their lock state.
			CloseTileContainerDoors( tile_container_id, is_immediate, false, false );
		}
		public static void CloseTileContainerDoors( int tile_container_id, bool is_immediate, bool is_locked )
		{
			// Applies is_locked to every door, then closes it.
			CloseTileContainerDoors( tile_container_id, is_immediate, true, is_locked );
		}

		public static void SetTileContainerDoorsLock(int tile_container_id, bool is_locked )
		{
			List<DoorComponentBase> doors = GetRoomDoors( tile_container_id );

			for ( int i = 0; i < doors.Count; i++ )
			{
				doors[i].SetLock( is_locked );
			}
		}

		public static List<DoorComponentBase> GetRoomDoors(int room_id )
		{
			// Looks up the KeyMakerMatrixPass entry by string key. The entry must exist and be
			// KeyMakerMatrixPassPublicData, because the `as` cast otherwise gives null.
			KeyMakerMatrixPassPublicData key_maker_public_data = Matrix.sSinglton.pPublicDataBase.GetItem( "KeyMakerMatrixPass" ) as KeyMakerMatrixPassPublicData;

			List<DoorComponentBase> doors = key_maker_public_data.GetDoors( room_id );
			return doors;
		}
		/// <summary>
		/// Uses the same KeyMakerMatrixPass lookup as GetRoomDoors, but returns the single entering
		/// door of the room.
		/// </summary>
		public static DoorComponentBase GetRoomEnteringDoor(int room_id)
		{
			KeyMakerMatrixPassPublicData key_maker_public_data = Matrix.sSinglton.pPublicDataBase.GetItem( "KeyMakerMatrixPass" ) as KeyMakerMatrixPassPublicData;

			DoorComponentBase doors = key_maker_public_data.GetEnteringDoor( room_id );
			return doors;
		}


		//TileContainer
		public static RoomComponent GetRoomByParent( this Transform transform)
		{
			// Searches this transform's object and then its ancestors for a RoomComponent.
			return transform.GetComponentInParent<RoomComponent>();
		}
		public static RoomComponent GetRoomByParent( this MonoBehaviour component )
		{
			return component.transform.GetRoomByParent();
		}
		public static RoomComponent GetRoomByPosition(Vector2 position)
		{
			// Returns null when no Matrix instance exists instead of dereferencing it.
			if ( Matrix.sSinglton == null )
			{
				return null;
			}

			return Matrix.sSinglton.FindTileContainerByPosition( position );
		}
		public static RoomComponent GetRoomByPosition( this Transform transform )
		{
			return GetRoomByPosition( (Vector2)transform.position );
		}
		public static RoomComponent GetRoomByPosition( this MonoBehaviour component )
		{
			return component.transform.GetRoomByPosition();
		}
		public static GameObject GetRoomGameObject(this Tile tile)
		{
			// GetRoom tolerates a null tile, so a null tile and a tile without a room both fall
			// back to Matrix's misc tiles container.
			RoomComponent tile_container = tile.GetRoom();

			if (tile_container ==null)
			{
				return Matrix.sSinglton.pMiscTilesContainerGameObject;
			}

			return tile_container.GetTilesVisualParent();
		}
		public static RoomComponent GetRoom(this Tile tile )
		{
			if ( tile == null )
			{
				return null;
			}

			return tile.pTileContainer;
		}

		public static List<Tile> FindCornerTiles( this RoomComponent tile_container )
		{
			// The four direction vectors are computed once, outside the per-tile predicate.
			Vector2 up_vector = DirectionEnum.Up.GetVector();
			Vector2 down_vector = DirectionEnum.Down.GetVector();
			Vector2 left_vector = DirectionEnum.Left.GetVector();
			Vector2 right_vector = DirectionEnum.Right.GetVector();

			// Keeps tiles whose initial physic is Ground and that have exactly two wall neighbours
			// among the four orthogonal ones. Two opposite walls also count, because adjacency of
			// the walls is not checked.
			return tile_container.FindTiles( ( tile ) =>
			{
				if ( tile.CheckInitialTilePhysicEnum( TilePhysicEnum.Ground, false ) == false )
				{
					return false;
				}

				int wall_neighbor_count = 0;

				if ( IsNeighborTileWall( tile_container, tile, up_vector ) )
				{
					wall_neighbor_count++;
				}

				if ( IsNeighborTileWall( tile_container, tile, down_vector ) )
				{
					wall_neighbor_count++;
				}

				if ( IsNeighborTileWall( tile_container, tile, left_vector ) )
				{
					wall_neighbor_count++;
				}

				if ( IsNeighborTileWall( tile_container, tile, right_vector ) )
				{
					wall_neighbor_count++;
				}

				return wall_neighbor_count == 2;
			} );
		}

		private static bool IsNeighborTileWall(RoomComponent tile_container, Tile tile, Vector2 direction)
		{
			// The neighbour is fetched from the room at the tile's pLocation plus the direction,
			// and its initial physic is tested for Wall.
			return tile_container.GetTile( tile.pLocation + direction ).CheckInitialTilePhysicEnum( TilePhysicEnum.Wall, false );
		}



		public static Door GetDoor( List<Door> doors, string door_guid)
		{
			// List.Find returns the first door with a matching GUID, or null.
			return doors.Find( ( door ) => door.pDoorGUID == door_guid );
		}

		public static Door GetEnteranceInnerDoor(List<Door> doors, TileContainerProxy tile_container_proxy )
		{
			return GetDoor( doors, tile_container_proxy.pEntranceInnerDoorGUID );
		}
		public static Door GetEntranceOuterDoor(List<Door> doors, TileContainersProxyCollection tile_containers_proxy_collection, TileContainerProxy tile_container_proxy )
		{

			// The outer door is found indirectly. The proxy collection gives the door proxy for
			// this room's entrance inner door, and that proxy's pConnectedDoorGUID names the door
			// on the other side.
			DoorProxy door_proxy = tile_containers_proxy_collection.GetDoorProxy( tile_container_proxy.pTileContainerID, tile_container_proxy.pEntranceInnerDoorGUID );

			return GetDoor( doors, door_proxy.pConnectedDoorGUID );
		}

		//RoomComponent
		public static void SetRoomSplatState( RoomComponent tile_container, bool splat_state )
		{
			// Creates and attaches the environment data on first use, so later calls update the
			// same instance.
			EnvironmentMatrixPassTileContainerData room_enviornment_data = tile_container.pDataCollection.GetData<EnvironmentMatrixPassTileContainerData>();
			if ( room_enviornment_data == null )
			{
				room_enviornment_data = EnvironmentMatrixPassTileContainerData.CreateData();
				tile_container.pDataCollection.AddData( room_enviornment_data );
			}

			room_enviornment_data.pSpawnTileSplat = splat_state;
		}

		//TileTag
		public static List<Tile> GetTilesWithSpawningTag( this RoomComponent tile_container, TagPointAsset spawning_tag )
		{
			// Returns every tile of the room whose spawning tags contain the given tag, in
			// GetTiles order.
			return tile_container.GetTiles().FindAll( ( Tile tile ) =>  tile.pSpawningTags.Contains( spawning_tag ) );
		}
		/// <summary>
		/// Deferred twice. When the pass data collection is generated, a layout job is registered
		/// with Copenhagen data. That job's choose callback picks a random matching node and calls
		/// Used on it, and its done callback spawns the prefab there.
		/// </summary>
		public static void PutPrefabInRandomTag( LevelDesignParameters level_design_parameters, LayoutChoosePriority layout_priority, Predicate<LayoutPointNode> predicate, IInstantiator instantiator, Action<LayoutPointNode> post_selection_callback, Action<GameObject> spawned_callback )
		{
			level_design_parameters.OnMatrixPassDataCollectionGenerated += ( data_collection ) =>
			{
				CopenhagenMatrixPassData data = data_collection.GetData( typeof( CopenhagenMatrixPassData ) ) as CopenhagenMatrixPassData;

				// Captured by both callbacks, so the node picked in the choose callback is the one
				// the done callback spawns at. If it is still null when the done callback runs,
				// only a warning is logged.
				LayoutPointNode point = null;

				data.RegisterLayoutJob( layout_priority, ( layout_data ) =>
				{
					point = data.GetRandomPoint( predicate, post_selection_callback );

					if ( point != null )
					{
						point.Used();
					}
				}, () =>
				{
					if ( point != null )
					{
						GameObject prefab = instantiator.AcquireInstance( false );
						// The parent is the room found at the node's position. The world position
						// is assigned after parenting, so the prefab ends exactly on the node.
						RoomComponent tile_container = Matrix.sSinglton.FindTileContainerByPosition( point.pPosition );
						prefab.transform.SetParent( tile_container.transform );

						prefab.transform.position = point.pPosition;

						spawned_callback?.Invoke( prefab );
					}
					else
					{
						Debug.LogWarning( "There are no nodes with specified predicate available in level to spawn " + instantiator );
					}
				} );
			};
		}
		/// <summary>
		/// Same flow as the predicate overload, with nodes matched by pTag reference equality to
		/// tag_asset.
		/// </summary>
		public static void PutPrefabInRandomTag(LevelDesignParameters level_design_parameters, LayoutChoosePriority layout_priority, TagPointAsset tag_asset, IInstantiator instantiator, Action<LayoutPointNode> post_selection_callback = null, Action<GameObject> spawned_callback = null)
		{
			level_design_parameters.OnMatrixPassDataCollectionGenerated += (data_collection) =>
			{
				CopenhagenMatrixPassData data = data_collection.GetData( typeof(CopenhagenMatrixPassData ) ) as CopenhagenMatrixPassData;

				LayoutPointNode point = null;

				data.RegisterLayoutJob( layout_priority, ( layout_data ) =>
				{
					point = data.GetRandomPoint( ( item ) => item.pTag == tag_asset, post_selection_callback );

					if ( point != null )
					{
						point.Used();
					}
				}, () =>
				{
					if ( point != null )
					{
						GameObject prefab = instantiator.AcquireInstance( false );
						RoomComponent tile_container = Matrix.sSinglton.FindTileContainerByPosition( point.pPosition );
						prefab.transform.SetParent( tile_container.transform );

						prefab.transform.position = point.pPosition;

						spawned_callback?.Invoke( prefab );
					}
					else
					{
						Debug.LogWarning( "There are no " + tag_asset.name + " available in level to spawn " + instantiator );
					}
				} );
			};
		}
		public static void PutPrefabInRoom(LevelDesignParameters level_design_parameters, string room_dynamic_guid, LayoutChoosePriority layout_priority, TagPointAsset tag_asset, IInstantiator instantiator, Action<LayoutPointNode> post_selection_callback = null, Action<GameObject> spawned_callback = null)
		{
			level_design_parameters.OnMatrixPassDataCollectionGenerated += (data_collection) =>
			{
				CopenhagenMatrixPassData data = data_collection.GetData( typeof( CopenhagenMatrixPassData ) ) as CopenhagenMatrixPassData;

				// The room is resolved when the data collection is generated, before the job runs,
				// so the room with this dynamic GUID must exist by then.
				RoomComponent tile_container = Matrix.sSinglton.FindTileContainerByDynamicGUID( room_dynamic_guid );
				LayoutPointNode point = null;

				data.RegisterLayoutJob( layout_priority, ( layout_data ) =>
				{
					// Restricts the random pick to nodes that carry the tag and belong to this
					// room's id.
					point = data.GetRandomPoint( ( item ) => item.pTag == tag_asset && item.pTileContainerID == tile_container.pTileContainerID, post_selection_callback );

					if ( point != null )
					{
						point.Used();
					}
				}, () =>
				{
					if ( point != null )
					{
						GameObject prefab = instantiator.AcquireInstance( false );
						prefab.transform.SetParent( tile_container.transform );

						prefab.transform.position = point.pPosition;

						spawned_callback?.Invoke( prefab );
					}
					else
					{
						Debug.LogWarning( "There are no " + tag_asset.name + " available in level to spawn " + instantiator );
					}
				} );
			};
		}
		/// <summary>
		/// Registers immediately rather than deferring. Matrix's pass data collection must already
		/// hold CopenhagenMatrixPassData.
		/// </summary>
		public static void RegisterLayoutJob(LayoutChoosePriority priority, LayoutChooseDelegate choose_callback, LayoutDoneDelegate done_callback)
		{
			CopenhagenMatrixPassData data = Matrix.sSinglton.pMatrixPassDataCollection.GetData( typeof( CopenhagenMatrixPassData ) ) as CopenhagenMatrixPassData;

			data.RegisterLayoutJob( priority, choose_callback, done_callback );
		}
		///Level Handling
		public static void InvokeMethodOnRemainingLayoutPoints( Predicate<LayoutPointNode> predicate, Action<LayoutPointNode> action )
		{
			// Only the first Copenhagen loader is used. A null lookup throws; otherwise the action
			// runs after layout orders are handled, once for each node that still matches.
			List<MatrixPassDataLoaderBase> loaders = Matrix.sSinglton.FindDataLoaders( typeof( CopenhagenMatrixPassDataLoader ) );

			if ( loaders != null )
			{
				CopenhagenMatrixPassDataLoader data_loader = loaders[0] as CopenhagenMatrixPassDataLoader;

				data_loader.RegisterOnLayoutOrdersHandled( ( data ) =>
				{
					List<LayoutPointNode> points = data.GetAllPoints( predicate );

					for ( int i = 0; i < points.Count; i++ )
					{
						action( points[i] );
					}
				} );
			}
			else
			{
				throw new Exception( "No CopenhagenMatrixPassDataLoader found!" );
			}
		}
		public static void InvokeMethodOnRemainingLayoutPointList( Predicate<LayoutPointNode> predicate, Action<List<LayoutPointNode>> action )
		{
			// Same registration as the per-node variant, but the whole matching list is handed to
			// the action in one call.
			List<MatrixPassDataLoaderBase> loaders = Matrix.sSinglton.FindDataLoaders( typeof( CopenhagenMatrixPassDataLoader ) );

			if ( loaders != null )
			{
				CopenhagenMatrixPassDataLoader data_loader = loaders[0] as CopenhagenMatrixPassDataLoader;

				data_loader.RegisterOnLayoutOrdersHandled( ( data ) =>
				{
					List<LayoutPointNode> points = data.GetAllPoints( predicate );

					action( points );
				} );
			}
			else
			{
				throw new Exception( "No CopenhagenMatrixPassDataLoader found!" );
			}
		}
		public static void InvokeMethodOnRemainingLayoutPoint( Predicate<LayoutPointNode> predicate, Action<LayoutPointNode> action )
		{
			// Picks one random matching node after layout orders are handled. If none matches, the
			// action is silently skipped.
			List<MatrixPassDataLoaderBase> loaders = Matrix.sSinglton.FindDataLoaders( typeof( CopenhagenMatrixPassDataLoader ) );

			if ( loaders != null )
			{
				CopenhagenMatrixPassDataLoader data_loader = loaders[0] as CopenhagenMatrixPassDataLoader;

				data_loader.RegisterOnLayoutOrdersHandled( ( data ) =>
				{
					LayoutPointNode point = data.GetRandomPoint( predicate, null );

					if ( point != null )
					{
						action( point );
					}
				} );
			}
			else
			{
				throw new Exception( "No CopenhagenMatrixPassDataLoader found!" );
			}
		}

		/// <summary>
		/// Increments the referenced counter and runs the action on every call where it has reached
		/// target. With a target of 3, the third, fourth and later calls all run it.
		/// </summary>
		public static void ThreadLockCounter(ref int counter, int target, Action action )
		{
			counter = counter + 1;


			if ( counter >= target )
			{
				action();
			}
		}
	}
}
