/*
 * Base for child components that each turn a room generator asset into one data entry.
 */
using UnityEngine;

using Valrarel;


namespace Priterix.LevelGeneration
{
	[LightComponent]
	public abstract class TileContainerDataGeneratorBase : MonoBehaviour
	{
		public abstract TileContainerDataBase GenerateTileContainerData( RoomGeneratorAsset tile_container_generator_asset );
	}
}
