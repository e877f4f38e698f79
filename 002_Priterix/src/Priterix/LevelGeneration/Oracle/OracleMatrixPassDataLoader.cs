/*
 * Spawns prefabs at layout points for each configured parameter asset, in list order.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Priterix.LevelGeneration.Oracle {
    public class OracleMatrixPassDataLoader : MatrixPassDataLoaderBase {
        public const string kLogName = "OracleMatrixPassDataLoader";

        [SerializeField]
        private List<OracleParametersAsset> parameters_;


        #region Constructors

        public OracleMatrixPassDataLoader() {
        }

        #endregion


        #region override

        /// <summary>
        /// This loader needs no pass data.
        /// </summary>
        public override System.Collections.Generic.List<System.Type> GetRequiredDataTypes() {
            return null;
        }

        protected override void LoadingData(TileContainersProxyCollection tile_containers_proxy_collection, System.Collections.Generic.List<MatrixPassDataBase> required_datas) {
            // One tag list is shared by all assets, so a later asset refuses, with an error, any
            // tag an earlier one already spawned. List order therefore decides which settings win.
            List<Copenhagen.TagPointAsset> loaded_tags = new List<Copenhagen.TagPointAsset>();

            for (int i = 0; i < parameters_.Count; i++) {
                parameters_[i].LoadPrefabs(loaded_tags);
            }
        }

        protected override void UnloadingData(SceneExitModeEnum exit_mode) {
        }

        #endregion
    }
}
