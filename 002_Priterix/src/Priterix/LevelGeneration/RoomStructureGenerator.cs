/*
 * Picks and places chunks for rooms during level generation, drawing from chunk lists grouped by
 * place in supporting_chunks_. The first CreateTileContainerProxy overload seeds a room at the
 * origin from a random chunk. The second attaches a new room to an existing room's door: it
 * filters candidate chunks with GetSupportedChunks, chooses a matching entrance door, computes the
 * room's position with GetNewChunkMinCorner and checks that the area is free. Each failure is
 * recorded on the LevelTraceEvent and reported by returning null. CalculateRestrictionsFactor and
 * GetMaxConnectableSideDoors reduce a place's chunk set to single numbers.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

using Valrarel;
using Valrarel.Handle;
using Valrarel.Pool;
using Valrarel.Utilities;

using Priterix.Morta;
using Priterix.Utilities;


namespace Priterix.LevelGeneration
{
	[LightComponent]
	public class RoomStructureGenerator : MonoBehaviour
	{
		/// <summary>
		/// Chunk packs are searched in list order by GetChapterChunks, so a place listed in several
		/// packs resolves to the first of them.
		/// </summary>
		[SerializeField]
		private List< ChapterChunks > supporting_chunks_;
		[SerializeField]
		private PrefabHandle tile_container_prefab_handle_asset_;

		public RoomStructureGenerator()
		{
			this.tile_container_prefab_handle_asset_ = null;
		}

		public PrefabHandle pTileContainerPrefabHandleAsset
		{
			get
			{
				return this.tile_container_prefab_handle_asset_;
			}

			set
			{
				this.tile_container_prefab_handle_asset_ = value;
			}
		}

		/// <summary>
		/// Returns the chunk list of the first pack whose places contain the place. If no pack
		/// lists it, Find yields null and reading pChunks throws, so every place used in generation
		/// needs a pack.
		/// </summary>
		public List< ChunkAsset > GetChapterChunks( MortaPlacesEnum place )
		{
			return this.supporting_chunks_.Find( ( pack ) => pack.pPlaces.Contains( place ) ).pChunks;
		}

		#region Create TileContainerProxy
		/// <summary>
		/// Seeds a room: it picks one chunk at random for the floor's place and builds a proxy at
		/// the origin with no source door proxy and no entering door, since nothing connects to it
		/// yet.
		/// </summary>
		public TileContainerProxy CreateTileContainerProxy( TileContainerGeneratorCapsule tile_container_generator_capsule, TileContainersProxyCollection tile_containers_proxy_collection,
			ref List< Door > doors, LevelDesignParameters level_design_parameters, int counter, int tile_container_id,
			PathTypeEnum tile_container_path_type_enum, ref LevelTraceEvent last_event )
		{
			List< ChunkAsset > chunk_assets = this.GetChapterChunks( level_design_parameters.pFloorData.pPlace );

			// Random.Range with int bounds excludes the upper bound, so any index from 0 to Count
			// - 1 can come out. The place must have at least one chunk or the indexing throws.
			ChunkAsset initial_chunk_asset = chunk_assets[ UnityEngine.Random.Range( 0, chunk_assets.Count ) ];

			TileContainerProxy tile_container_proxy = new TileContainerProxy( tile_containers_proxy_collection, ref doors, tile_container_id, initial_chunk_asset, level_design_parameters,
				new Vector2(), null, null, tile_container_generator_capsule.pOwnerText );

			tile_containers_proxy_collection.pTileContainersProxy.Add( tile_container_proxy );

			// EventDebug
			last_event.SetEvent_RoomCreated( counter, tile_container_id, tile_container_generator_capsule.pTileContainerGeneratorAssetGUID );

			return tile_container_proxy;
		}

		/// <summary>
		/// Builds a room attached to source_door_proxy of an existing room. It records the reason
		/// on last_event and returns null if no chunk can take the door, if the chosen chunk has no
		/// fitting entrance, or if the rectangle is unavailable. It also returns null if the proxy
		/// constructor throws.
		/// </summary>
		public TileContainerProxy CreateTileContainerProxy( TileContainerGeneratorCapsule tile_container_generator_capsule, TileContainersProxyCollection tile_containers_proxy_collection,
			ref List< Door > doors, List< RoomGeneratorAsset > tile_container_generators, TileContainerProxy source_tile_container_proxy, DoorProxy source_door_proxy,
			LevelDesignParameters level_design_parameters, int counter, int tile_container_id,
			PathTypeEnum tile_container_path_type_enum, int required_connectable_side_doors_count, ref LevelTraceEvent last_event )
		{
			// The door proxy only holds a GUID; the full Door, with its direction, width and
			// tiles, is looked up in the shared doors list.
			Door source_chunk_outer_entering_door = Architect.GetDoor( doors, source_door_proxy.pDoorGUID );

			// The new room must be entered from the opposite side, so the target chunk needs an
			// entrance facing the reverse of the source door's direction.
			DirectionEnum required_supported_chunk_direction = source_chunk_outer_entering_door.pDirection.ReverseDirection();

			// Candidate chunks come from the structure generator of the capsule's own generator
			// asset, which can differ from this component. This instance still computes the
			// position and logs any exception.
			RoomStructureGenerator structureGeneratorAsset = Architect.GetTileContainerGenerator( tile_container_generators, tile_container_generator_capsule.pTileContainerGeneratorAssetGUID ).GetStructureGenerator();

			var ld_cache = level_design_parameters;

			int req_cons_side_doors_count_cache = required_connectable_side_doors_count;

			// Keeps only that generator's chunks for the floor's place that have enough
			// connectable side doors and an entrance in the required direction within the width
			// range.
			List< ChunkAsset > supported_chunks = structureGeneratorAsset.GetSupportedChunks( ld_cache, req_cons_side_doors_count_cache, new List< DirectionEnum >() { required_supported_chunk_direction } );

			if( supported_chunks.Count == 0 )
			{
				// EventDebug
				last_event.SetEvent_TCFail_NoTargetChunk2( counter, tile_container_id, tile_container_generator_capsule.pTileContainerGeneratorAssetGUID, source_chunk_outer_entering_door.pDoorGUID, required_connectable_side_doors_count, (int) level_design_parameters.pProceduralParameters.pDoorsWidthRange.pSingleValue, required_supported_chunk_direction );

				return null;
			}

			// The empty case has already returned, so one of the filtered chunks can be taken at
			// random.
			ChunkAsset target_chunk_asset = supported_chunks[ UnityEngine.Random.Range( 0, supported_chunks.Count ) ];

			// Searches the chosen chunk again for main-path entrances facing the required
			// direction within the width range, so a concrete door can be picked from them.
			List< Door > target_chunk_doors = target_chunk_asset.GetChunk().FindDoorsData( new List< DirectionEnum >() { required_supported_chunk_direction }, level_design_parameters.pProceduralParameters.pDoorsWidthRange, DoorTypeEnum.Entrance, PathTypeEnum.MainPath );

			if( target_chunk_doors.Count == 0 )
			{
				StringBuilder message = new StringBuilder() ;

				message.Append( "No appropriate target door for connecting " );
				message.Append( source_tile_container_proxy.pTileContainerID );
				message.Append( " to " );
				message.Append( target_chunk_asset.name );

				LogUtility.Log( "Architect", message.ToString(), LogTypeEnum.Warning );

				// EventDebug
				last_event.SetEvent_TCFail_NoAppropriateTargetDoor( counter, tile_container_id, tile_container_generator_capsule.pTileContainerGeneratorAssetGUID, source_chunk_outer_entering_door.pDoorGUID, target_chunk_asset.pGUID );

				return null;
			}

			// A random one of those entrances becomes the door the new room is entered by.
			Door target_chunk_outer_entering_door = target_chunk_doors[ UnityEngine.Random.Range( 0, target_chunk_doors.Count ) ];

			int outer_entering_door_width = source_chunk_outer_entering_door.DoorWidth;

			// The opening width, derived by Architect from the parameters and both door widths.
			// Below, it is used only to derive the start index on the target door.
			int target_chunk_inner_entering_door_width = Architect.GetRandomDoorWidth( level_design_parameters, outer_entering_door_width, target_chunk_outer_entering_door.DoorWidth );

			// Offset along the source door where the opening starts, derived from the source door
			// width and the target door width.
			int outer_entering_door_start_index = Architect.GetRandomDoorStartIndex( outer_entering_door_width, target_chunk_outer_entering_door.DoorWidth ) ;
			// Offset along the target door where the opening starts. GetNewChunkMinCorner uses it
			// to choose which target door tile lines up with the source side.
			int target_chunk_inner_entering_door_start_index = Architect.GetRandomDoorStartIndex( target_chunk_outer_entering_door.DoorWidth, target_chunk_inner_entering_door_width ) ;

			// The chunk's bounds measured at the origin; their min corner is the chunk-local
			// offset that GetNewChunkMinCorner adds back.
			Rect target_chunk_area = target_chunk_asset.GetChunk().CalculateArea( Vector2.zero );
			Vector2 target_chunk_min_corner = target_chunk_area.min;
			Vector2 target_chunk_min_local_location = GetNewChunkMinCorner( source_chunk_outer_entering_door, target_chunk_outer_entering_door, source_tile_container_proxy, target_chunk_min_corner, outer_entering_door_start_index, target_chunk_inner_entering_door_start_index, level_design_parameters );

			// The size is run through the procedural parameters from the chunk's raw size, and the
			// rectangle starts at the computed min corner.
			Vector2 target_chunk_size = level_design_parameters.pProceduralParameters.CalculateRoomSize( target_chunk_asset.GetChunk().CalculateSize() );
			Rect target_chunk_rect = new Rect( target_chunk_min_local_location.x, target_chunk_min_local_location.y, target_chunk_size.x, target_chunk_size.y );

			// Placement is rejected when the rectangle is not available in the collection, and no
			// proxy is created in that case.
			if( !tile_containers_proxy_collection.CheckForAreaAvailability( target_chunk_rect ) )
			{
				// EventDebug
				last_event.SetEvent_TCFail_AreaNotAvailable( counter, tile_container_id, tile_container_generator_capsule.pTileContainerGeneratorAssetGUID, source_chunk_outer_entering_door.pDoorGUID, target_chunk_asset.pGUID, target_chunk_outer_entering_door.pDoorGUID, target_chunk_rect );

				return null;
			}

			// Proxy construction sits in a try block, so an exception inside it is logged against
			// this component and becomes a null result rather than propagating.
			try
			{
				TileContainerProxy tile_container_proxy = new TileContainerProxy( tile_containers_proxy_collection, ref doors, tile_container_id, target_chunk_asset, level_design_parameters, target_chunk_min_local_location, source_door_proxy, target_chunk_outer_entering_door, tile_container_generator_capsule.pOwnerText );

				tile_containers_proxy_collection.pTileContainersProxy.Add( tile_container_proxy );

				// EventDebug
				last_event.SetEvent_RoomCreated( counter, tile_container_id, tile_container_generator_capsule.pTileContainerGeneratorAssetGUID );

				return tile_container_proxy;
			}
			catch( Exception e )
			{
				Debug.LogException( e, this );

				return null;
			}
		}
		#endregion

		/// <summary>
		/// Returns the place's chunks that pass both filters; an empty result means nothing fits. A
		/// null entry in the place's list throws, naming this object's full path.
		/// </summary>
		public List< ChunkAsset > GetSupportedChunks( LevelDesignParameters level_design_parameters, int required_connectable_side_doors_count, List< DirectionEnum > required_door_directions )
		{
			RangeValue doors_width_range = level_design_parameters.pProceduralParameters.pDoorsWidthRange;

			// The result list comes from the shared list pool rather than being allocated here.
			List< ChunkAsset > suitable_chunk_assets = ListPoolComponent.sSingleton.AcquireList< ChunkAsset >() ;
			List< ChunkAsset > chapter_possible_chunks = this.GetChapterChunks( level_design_parameters.pFloorData.pPlace );

			//////
			// Checking
			//////

			for( int i = 0; i < chapter_possible_chunks.Count; i++ )
			{
				ChunkAsset chunk_asset = chapter_possible_chunks[ i ] ;

				if( chunk_asset == null )
				{
					throw new Exception( "'" + LogUtility.GetGameObjectFullName( this.gameObject ) + "' chunks not set!" );
				}

				Chunk chunk = chunk_asset.GetChunk();

				// Check for connectable side doors
				if( chunk.GetMaxConnectableSideDoors() < required_connectable_side_doors_count )
				{
					continue;
				}

				// Check for entrance doors
				if( chunk.FindDoorsData( required_door_directions, doors_width_range, DoorTypeEnum.Entrance, PathTypeEnum.MainPath ).Count == 0 )
				{
					continue;
				}

				suitable_chunk_assets.Add( chapter_possible_chunks[ i ] );
			}

			return suitable_chunk_assets;
		}

		/// <summary>
		/// Scores how limiting a place's chunk set is. The sum is negated, so a set with more door
		/// directions and more doors yields a lower value.
		/// </summary>
		public float CalculateRestrictionsFactor( MortaPlacesEnum place )
		{
			///////////////////////////////////////////
			/// Restrictions
			///////////////////////////////////////////

			List< DirectionEnum > doors_having_direction = new List< DirectionEnum >();

			// Per-direction door counts indexed Down 0, Up 1, Left 2, Right 3. A direction outside
			// these cases adds its 1000 once but no per-door score.
			int[] doors_directions = new int[ 4 ];

			float result = 0;

			List< ChunkAsset> chapter_chunks = this.GetChapterChunks( place );

			for( int iChunk = 0; iChunk < chapter_chunks.Count; iChunk++ )
			{
				Chunk chunk = chapter_chunks[ iChunk ].GetChunk();

				List< Door > doors = chunk.pDoorsData;

				for( int iDoor = 0; iDoor < doors.Count; iDoor++ )
				{
					if( doors[ iDoor ] == null )
					{
						throw new Exception( "'" + chunk.name + "' chunk has a null door" );
					}

					DirectionEnum direction = doors[ iDoor ].pDirection;

					// Each distinct direction found across all chunks adds 1000 once, so covering
					// a direction outweighs any number of doors.
					if( !doors_having_direction.Contains( direction ) )
					{
						result += 1000;
						doors_having_direction.Add( direction );
					}

					switch( direction )
					{
						case DirectionEnum.Down:
							doors_directions[ 0 ]++;
							break;
						case DirectionEnum.Up:
							doors_directions[ 1 ]++;
							break;
						case DirectionEnum.Left:
							doors_directions[ 2 ]++;
							break;
						case DirectionEnum.Right:
							doors_directions[ 3 ]++;
							break;
					}
				}
			}

			float each_direction_should_have_door = 100 ;

			int door_count_for_max_score = 3;

			// each_door_score is 100 / (3 + 1) = 25. Example: two Down doors and five Left doors
			// give 2 × 1000 for two directions, plus 2 × 25 for Down and 3 × 25 for Left (capped),
			// totalling 2125, which is returned as -2125.
			float each_door_score = ( each_direction_should_have_door ) / ( door_count_for_max_score + 1 ) ;

			for( int i = 0; i < doors_directions.Length; i++ )
			{
				// Counts above 3 are capped, so one direction adds at most 3 × 25 = 75.
				int door_count = Mathf.Min( doors_directions[ i ], door_count_for_max_score ) ;
				result += door_count * each_door_score;
			}

			return -result ;
		}

		/// <summary>
		/// Returns the max_limit that MathUtility.CalculateMinMax tracks over each chunk's
		/// connectable side door count; with no chunks the result stays 0. A null chunk asset or
		/// chunk throws.
		/// </summary>
		public int GetMaxConnectableSideDoors( MortaPlacesEnum place )
		{
			int min_limit = 0;
			int max_limit = 0;

			bool first = true;

			List< ChunkAsset> chapter_chunks = this.GetChapterChunks( place );

			for( int i = 0; i < chapter_chunks.Count; i++ )
			{
				ChunkAsset chunk_asset = chapter_chunks[ i ] ;

				if( chunk_asset == null )
				{
					throw new Exception( "'" + LogUtility.GetGameObjectFullName( this.gameObject ) + "' chunks isn't set!" ) ;
				}

				Chunk chunk = chunk_asset.GetChunk();

				if( chunk == null )
				{
					throw new Exception( "'" + chunk_asset + "' chunk isn't set!" );
				}

				MathUtility.CalculateMinMax( chunk.GetMaxConnectableSideDoors(), ref min_limit, ref max_limit, ref first );
			}

			return max_limit;
		}

		#region EditorScripting
		/// <summary>
		/// Positions a new chunk so its entering door lines up with the source door. The caller
		/// passes the source room's door first and the target chunk's door second.
		/// </summary>
		private static Vector2 GetNewChunkMinCorner( Door new_chunk_outer_entering_door, Door new_chunk_inner_entering_door, TileContainerProxy source_tile_container_proxy, Vector2 new_chunk_min_local_location, int source_door_start_index, int target_door_start_index, LevelDesignParameters level_design_parameters )
		{
			DirectionEnum source_next_chunk_door_direction = new_chunk_outer_entering_door.pDirection;
			Vector2 source_chunk_door_tiles_direction = Architect.GetDoorTilesDirectionVector( source_next_chunk_door_direction );
			Vector2 source_next_chunk_door_direction_vector = source_next_chunk_door_direction.GetVector();

			// Calculate winDoorLocation >>>
			Tile tile_zero = new_chunk_outer_entering_door.pTiles[ 0 ];

			// Door tiles must be set; an unset entry throws, naming the door's full component
			// name.
			if( tile_zero == null )
			{
				throw new Exception( "'" + LogUtility.GetComponentFullName( new_chunk_outer_entering_door ) + "' tiles is not set!" );
			}

			// The opening on the source side is the room location plus the first door tile's local
			// location, moved along the door by the start index and outward by the carve depth.
			// The target door sits depth + 1 steps further out. Example: depth 1, room (10,0),
			// tile (4,3), start index 0 and direction vector (1,0) give door (15,3) and target
			// door (17,3).
			Vector2 win_door_location = source_tile_container_proxy.pLocation + tile_zero.pLocalLocation + ( source_chunk_door_tiles_direction * source_door_start_index ) + ( source_next_chunk_door_direction_vector * level_design_parameters.pProceduralParameters.pCarveEffect.carve_effect_depth_ );
			// Calculate winDoorLocation <<<

			// Calculate win_new_chunk_inner_door_location >>>
			Vector2 win_new_chunk_inner_entering_door_location = win_door_location + ( source_next_chunk_door_direction_vector * ( level_design_parameters.pProceduralParameters.pCarveEffect.carve_effect_depth_ + 1 ) );
			// Calculate win_new_chunk_inner_door_location <<<

			// Calculate win_new_chunk_min_corner
			Tile new_door_tile_by_start_index = new_chunk_inner_entering_door.pTiles[ target_door_start_index ];

			if( new_door_tile_by_start_index == null )
			{
				throw new Exception( "'" + LogUtility.GetComponentFullName( new_chunk_inner_entering_door ) + "' tiles is not set!" );
			}

			// Subtracting the target door tile's location and the carve depth on both axes, then
			// adding the chunk's own min corner, gives the new room's min corner. Continuing the
			// example with target tile (0,2) and chunk min (0,0): (17,3) − (0,2) − (1,1) = (16,0).
			Vector2 win_new_chunk_min_corner = win_new_chunk_inner_entering_door_location
				- new_door_tile_by_start_index.pLocation
				-  ( Vector2.one * level_design_parameters.pProceduralParameters.pCarveEffect.carve_effect_depth_ ) 
				+  new_chunk_min_local_location;

			return win_new_chunk_min_corner;
		}
		#endregion

		#region Unity Overrides
		/// <summary>
		/// Editor validation: logs an error against this object for each pack whose chunk list is
		/// empty.
		/// </summary>
		private void OnValidate()
		{
			for( int i = 0; i < this.supporting_chunks_.Count; i++ )
			{
				List< ChunkAsset > chunk_assets = this.supporting_chunks_[ i ].pChunks;

				if( chunk_assets.Count == 0 )
				{
					Debug.LogError( "No supporting chunk for '" + this.name + "'", this );
				}
			}
		}
		#endregion

		/// <summary>
		/// Looks up one of the place's chunks by GUID; List.Find returns null when none matches.
		/// </summary>
		public ChunkAsset GetChunkAsset( MortaPlacesEnum place, string chunk_asset_guid )
		{
			return this.GetChapterChunks( place ).Find( ( chunk_asset ) => chunk_asset.pGUID == chunk_asset_guid );
		}
	}
}
