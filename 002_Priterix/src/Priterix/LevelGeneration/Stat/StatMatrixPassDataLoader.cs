/*
 * Matrix pass loader holding a serialized xp reward; it requests no pass data, and its load and
 * unload steps are empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Valrarel;
using Priterix.LevelGeneration.Environment;
using Priterix.Enemy;
using Priterix.Player;
using Priterix.GameManager;
using Priterix.UI;


namespace Priterix.LevelGeneration.Stat
{
    public class StatMatrixPassDataLoader : MatrixPassDataLoaderBase
    {
        [SerializeField]
        private int xp_reward_;

        /// <summary>
        /// Returns null, as SmithPassDataLoader does, to report that no pass data is required.
        /// </summary>
        public override List<System.Type> GetRequiredDataTypes()
        {
            return null;
        }

        protected override void LoadingData(TileContainersProxyCollection tile_containers_proxy_collection, List<MatrixPassDataBase> required_datas)
        {
        }

        protected override void UnloadingData(SceneExitModeEnum exit_mode)
        {
        }
    }
}
