/*
 * Wraps a room prefab: it finds the RoomStructureGenerator and RoomGenerator components on the
 * prefab from GetLightPrefab and caches each on first use. GenerateTileContainerDataCollection
 * combines the data produced by the prefab's RoomGenerator with the GUIDs of that generator's tag
 * assets. Instances are built through CreateAsset, which creates the ScriptableObject and stores
 * the prefab and generator name.
 */
using System.Collections.Generic;
using UnityEngine;

using Valrarel.Handle;


namespace Priterix.LevelGeneration
{
	public class RoomGeneratorAsset : PrefabHandle
	{
		[SerializeField]
		private string tile_container_generator_name_;

		private RoomStructureGenerator room_structure_generator_;
		private RoomGenerator room_generator_;

		public string pTileContainerGeneratorName
		{
			get
			{
				return this.tile_container_generator_name_;
			}
		}

		/// <summary>
		/// Lazy lookup: a null result is not cached, so the lookup repeats on each call until the
		/// component is found.
		/// </summary>
		public RoomStructureGenerator GetStructureGenerator()
		{
			if( this.room_structure_generator_ == null )
			{
				this.room_structure_generator_ = GetLightPrefab().GetComponent< RoomStructureGenerator >();
			}

			return this.room_structure_generator_;
		}

		public RoomGenerator GetRoomGenerator()
		{
			if( this.room_generator_ == null )
			{
				this.room_generator_ = GetLightPrefab().GetComponent< RoomGenerator >() ;
			}

			return this.room_generator_;
		}

		public TileContainerDataCollection GenerateTileContainerDataCollection()
		{
			RoomGenerator room_generator = this.GetRoomGenerator();

			// The asset passes itself in, which gives each data generator access to its name and
			// prefab.
			return new TileContainerDataCollection( room_generator.GenerateTileContainerDatas( this ), this.GetTagsGUIDList() ) ;
		}

		private List< string > GetTagsGUIDList()
		{
			List< string > tags_guid = new List< string >() ;

			RoomGenerator room_generator = this.GetRoomGenerator();

			for( int i = 0; i < room_generator.pTileContainerTags.Count; i++ )
			{
				string tile_container_tag_guid = room_generator.pTileContainerTags[ i ].pGUID;

				tags_guid.Add( tile_container_tag_guid );
			}

			return tags_guid;
		}

		#region Creation
		private void Initialize( GameObject game_object, string tile_container_generator_name )
		{
			base.Initialize( game_object, false );

			this.tile_container_generator_name_ = tile_container_generator_name;
		}

		public static RoomGeneratorAsset CreateAsset( GameObject game_object, string tile_container_generator_name )
		{
			RoomGeneratorAsset tile_container_generator_asset = ScriptableObject.CreateInstance< RoomGeneratorAsset >() ;

			tile_container_generator_asset.Initialize( game_object, tile_container_generator_name );

			return tile_container_generator_asset;
		}
		#endregion

		#region Unity Overrides
		/// <summary>
		/// Clearing the cached structure generator makes the next GetStructureGenerator call look
		/// it up on the prefab again.
		/// </summary>
		private void OnEnable()
		{
			this.room_structure_generator_ = null;
		}

		private void OnDisable()
		{
			this.room_structure_generator_ = null;
		}
		#endregion
	}
}
