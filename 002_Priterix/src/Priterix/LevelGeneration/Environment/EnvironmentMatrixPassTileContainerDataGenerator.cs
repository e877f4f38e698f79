/*
 * Generates environment data for each tile container by rolling the tile splat flag against a
 * serialized probability.
 */
using System;
using UnityEngine;

using Valrarel.Utilities;

using Priterix.LevelGeneration.Copenhagen;



namespace Priterix.LevelGeneration.Environment
{
    public class EnvironmentMatrixPassTileContainerDataGenerator : TileContainerDataGeneratorBase
    {
        [SerializeField]
        private float tile_splat_probability_;



        #region TileContainerDataGeneratorBase
        public override TileContainerDataBase GenerateTileContainerData(RoomGeneratorAsset tile_container_generator_asset)
        {
            // Random.value < p means 0 never sets the flag and 0.25 sets it about one time in
            // four; the asset argument is not read.
            return EnvironmentMatrixPassTileContainerData.CreateData(UnityEngine.Random.value < tile_splat_probability_);
        }
        #endregion
    }
}
