/*
 * Makes per-room link data from the serialized sprite. The room generator asset argument is
 * ignored, so every room made by this generator gets the same icon.
 */
using UnityEngine;

namespace Priterix.LevelGeneration.Link
{
    public class LinkMatrixPassTileContainerDataGenerator : TileContainerDataGeneratorBase
    {
        [SerializeField]
        private Sprite gizmo_sprite_;

        public override TileContainerDataBase GenerateTileContainerData(RoomGeneratorAsset tile_container_generator_asset)
        {
            return LinkMatrixPassTileContainerData.CreateData(gizmo_sprite_);
        }
    }
}
