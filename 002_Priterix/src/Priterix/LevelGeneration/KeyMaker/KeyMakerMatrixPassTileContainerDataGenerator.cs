/*
 * Makes per-room key maker data holding this generator's two door prefab handles. The asset
 * argument is not read, so every room gets the same pair.
 */
using UnityEngine;

namespace Priterix.LevelGeneration.KeyMaker
{
    //-------------------------------------------------------------------
    public class KeyMakerMatrixPassTileContainerDataGenerator : TileContainerDataGeneratorBase
    {
        //-------------------------------------------------------------------
        // Serializable 
        [SerializeField]
        private Valrarel.Handle.InstantiatorHandle horizontal_door_prefab_;

        [SerializeField]
        private Valrarel.Handle.InstantiatorHandle vertical_door_prefab_;

        //-------------------------------------------------------------------
        // Methods

        public override TileContainerDataBase GenerateTileContainerData(RoomGeneratorAsset tile_container_generator_asset)
        {
            // Each call creates a new data instance.
            return KeyMakerMatrixPassTileContainerData.CreateData(horizontal_door_prefab_, vertical_door_prefab_);
        }
        //-------------------------------------------------------------------
    }
}
