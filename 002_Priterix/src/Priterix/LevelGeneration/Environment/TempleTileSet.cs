/*
 * Gives each ground and wall tile a single visual through EnvironmentUtility; roof and other types
 * get none. last_selected_wall_index_ starts at -1 and is passed by reference on every wall pick,
 * so the selection state is shared across all wall tiles of one instance. The initialize and
 * finalize hooks do nothing, and GetIsPlayerLightRequired always throws.
 */
using System.Collections.Generic;
using Valrarel.Handle;
using Valrarel.Pool;
using Valrarel.Utilities;
using UnityEngine;
using Priterix.Castle;
using Priterix.LevelGeneration.Environment;
using Priterix.MaterialsAndShaders;
using Priterix.Utilities;

namespace Priterix.LevelGeneration.Environment
{
    [System.Serializable]
    public class TempleTileSet : EnvironmentBase
    {
        [SerializeField]
        private List<Sprite> ground_sprites_;
        [SerializeField]
        private List<Sprite> wall_sprites_;
        private int last_selected_wall_index_ = -1;

        private Sprite GetRandomWallSprite() { return wall_sprites_.GetRandomItem<Sprite>(ref last_selected_wall_index_); }

        public override void InitializeEnvironment() { }

        public override void InitializeTile(Tile tile, TileComponent tile_component, int x, int y)
        {
            TileTypeEnum tile_type_enum = tile.GetTileTypeEnum();

            if (tile_type_enum == TileTypeEnum.Ground)
            {
                EnvironmentUtility.AddGroundVisual(ground_sprites_, tile_component, true, false);
            }
            else if (tile_type_enum == TileTypeEnum.Wall)
            {
                // Walls get a null second argument and a zero offset.
                EnvironmentUtility.AddFrontWallVisual(GetRandomWallSprite(), null, tile_component, true, Vector2.zero, false);
            }
        }
        public override void FinalizeEnvironment() { }

        public override bool GetIsPlayerLightRequired() { throw new System.NotImplementedException(); }
    }
}
