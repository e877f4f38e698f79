/*
 * Matrix pass loader that declares no required data types and does nothing on load or unload.
 */
using UnityEngine;
using Valrarel.Pool;
using Priterix.LevelGeneration;
using System;
using System.Collections.Generic;
using Valrarel.Handle;
using Valrarel.Utilities;

namespace Priterix.LevelGeneration.Family
{
    public class FamilyMatrixPassDataLoader : MatrixPassDataLoaderBase
    {
        public override List<Type> GetRequiredDataTypes()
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
