/*
 * Per-room data for the environment pass, holding one flag for whether a tile splat should spawn.
 * It reports MatrixCreationDone as its expiration time. The factory methods create it as a
 * ScriptableObject and set the flag, which defaults to false.
 */
using System;
using UnityEngine;

using Priterix.LevelGeneration.Copenhagen;



namespace Priterix.LevelGeneration.Environment
{
    public class EnvironmentMatrixPassTileContainerData : TileContainerDataBase
    {
        #region TileContainerDataBase
        public override TileContainerDataExpirationTimeEnum pExpirationTime
        {
            get { return TileContainerDataExpirationTimeEnum.MatrixCreationDone; }
        }
        #endregion



        #region EnvironmentMatrixPassTileContainerData
        public bool pSpawnTileSplat
        {
            get; set;
        }

        public void InitializeData(bool spawn_tile_splat)
        {
            this.pSpawnTileSplat = spawn_tile_splat;
        }

        public void InitializeData()
        {
            InitializeData(false);
        }



        /// <summary>
        /// Uses ScriptableObject.CreateInstance rather than a constructor, then sets the flag on
        /// the new instance.
        /// </summary>
        public static EnvironmentMatrixPassTileContainerData CreateData(bool spawn_tile_splat)
        {
            EnvironmentMatrixPassTileContainerData data = ScriptableObject.CreateInstance<EnvironmentMatrixPassTileContainerData>();
            data.InitializeData(spawn_tile_splat);

            return data;
        }

        public static EnvironmentMatrixPassTileContainerData CreateData()
        {
            return CreateData(false);
        }
        #endregion
    }
}
