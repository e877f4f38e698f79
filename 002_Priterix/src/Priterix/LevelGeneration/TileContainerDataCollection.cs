/*
 * Holds the generated data entries and tag GUIDs for one room, as built by RoomGeneratorAsset.
 * Entries carry an expiration setting. Readers remove FirstGet entries as they fetch them, and
 * CheckExpiredDatas drops every entry tied to a given expiration event.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


namespace Priterix.LevelGeneration
{
	[Serializable]
	public class TileContainerDataCollection
	{
		[SerializeField, HideInInspector]
		private List< TileContainerDataBase > tile_container_datas_;
		[SerializeField]
		private List< string > tags_guid_;

		public TileContainerDataCollection( List< TileContainerDataBase > tile_container_datas, List< string > tags_guid )
		{
			this.tile_container_datas_ = tile_container_datas;
			this.tags_guid_ = tags_guid;
		}

		public List< TileContainerDataBase > pTileContainerDatas
		{
			get
			{
				return this.tile_container_datas_;
			}
		}

		public List< string > pTagsGUID
		{
			get
			{
				return this.tags_guid_;
			}
		}

		public T GetData< T >() 
		{
			// Matching with is lets a subclass of T count; only the first match is returned, and
			// null comes back when nothing fits.
			TileContainerDataBase data = this.tile_container_datas_.Find( ( item ) => item is T ) ;

			if( data != null && data.pExpirationTime == TileContainerDataExpirationTimeEnum.FirstGet )
			{
				this.tile_container_datas_.Remove( data );
			}

			return (T)( object )data ;
		}

		public List< TileContainerDataBase > GetDatas( Type tile_container_data_type )
		{
			// Unlike GetData, this matches the exact runtime type only, so subclasses are left
			// out.
			List< TileContainerDataBase > data = this.tile_container_datas_.FindAll( ( item ) => item.GetType() == tile_container_data_type ) ;

			if( data != null )
			{
				for( int i = 0; i < data.Count; i++ )
				{
					if( data[ i ].pExpirationTime == TileContainerDataExpirationTimeEnum.FirstGet )
					{
						this.tile_container_datas_.Remove( data[ i ] );
					}
				}
			}

			return data;
		}

		public TileContainerDataBase AddData( TileContainerDataBase data )
		{
			this.tile_container_datas_.Add( data );
			return data;
		}

		public bool CheckTag( TileContainerTagAsset tag )
		{
			return this.tags_guid_.Contains( tag.pGUID );
		}

		public void AddTag( TileContainerTagAsset tag )
		{
			// There is no duplicate check, so the same tag GUID can be added more than once.
			this.tags_guid_.Add( tag.pGUID );
		}

		public void CheckExpiredDatas( TileContainerDataExpirationTimeEnum expiration_event )
		{
			// Removing an entry shifts later ones down, so i steps back to recheck the same index.
			// Example: with [A, B, C] where A and B match, A goes at 0, then B, now at 0, goes
			// too, leaving [C].
			for( int i = 0; i < this.tile_container_datas_.Count; i++ )
			{
				if( this.tile_container_datas_[ i ].pExpirationTime == expiration_event )
				{
					this.tile_container_datas_.RemoveAt( i );
					i--;
				}
			}

			GC.Collect() ;
		}
	}
}
