/*
 * Collects generated data from every TileContainerDataGeneratorBase below this object and holds
 * the tag assets that mark the room. GenerateTileContainerDatas runs each generator once, in the
 * order the hierarchy returns them, always passing the same asset.
 */
using System.Collections.Generic;
using UnityEngine;

using Valrarel;
using Valrarel.Utilities;


namespace Priterix.LevelGeneration
{
	[LightComponent]
	public class RoomGenerator : MonoBehaviour
	{
		[SerializeField]
		private List< TileContainerTagAsset > tile_container_tags_;

		public RoomGenerator()
		{
			this.tile_container_tags_ = new List< TileContainerTagAsset >() ;
		}

		public List< TileContainerTagAsset > pTileContainerTags
		{
			get
			{
				return this.tile_container_tags_;
			}

			set
			{
				this.tile_container_tags_ = value;
			}
		}

		public List< TileContainerDataBase > GenerateTileContainerDatas( RoomGeneratorAsset tile_container_generator_asset )
		{
			List< TileContainerDataBase > data = new List< TileContainerDataBase >() ;

			// Passing true includes inactive children, and components on this object itself are
			// found as well.
			TileContainerDataGeneratorBase[] generators = this.GetComponentsInChildren< TileContainerDataGeneratorBase >( true ) ;

			for( int i = 0; i < generators.Length; i++ )
			{
				TileContainerDataGeneratorBase data_generator = generators[ i ];

				// A null entry is logged under the asset's generator name and skipped, so the
				// result can hold fewer entries than generators.
				if( data_generator == null )
				{
					LogUtility.Log( tile_container_generator_asset.pTileContainerGeneratorName, "There's a null data generator", LogTypeEnum.Error ) ;
					continue;
				}

				data.Add( generators[ i ].GenerateTileContainerData( tile_container_generator_asset ) );
			}

			return data;
		}
	}
}
