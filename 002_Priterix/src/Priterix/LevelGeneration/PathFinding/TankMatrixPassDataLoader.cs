/*
 * Drives pathfinding grid setup for a level. It needs KeyMaker pass data, requests the
 * first-update load time, and hands the level to the Tank pathfinding singleton to build grids.
 * When a Copenhagen loader is present, grid building waits until that loader reports its layout
 * orders handled. On unload, the exit mode is forwarded to Tank.
 */
using System.Collections.Generic;
using Priterix.LevelGeneration.Copenhagen;
using Priterix.LevelGeneration.KeyMaker;
using Priterix.LevelGeneration.Oracle;

namespace Priterix.LevelGeneration.PathFinding {
    public class TankMatrixPassDataLoader : MatrixPassDataLoaderBase {

        #region Constructors

        public TankMatrixPassDataLoader() {
        }

        #endregion


        #region public functions

        /// <summary>
        /// Requests the FirstUpdate load time.
        /// </summary>
        public override MatrixPassDataLoadTimeEnum GetFirstRequiredLoadTime() {
            return MatrixPassDataLoadTimeEnum.FirstUpdate;
        }


        public override List<System.Type> GetRequiredDataTypes() {
            List<System.Type> required_datas = new List<System.Type>();
            required_datas.Add(typeof(KeyMaker.KeyMakerMatixPassData));

            return required_datas;
        }

        /// <summary>
        /// The KeyMaker loader is always listed; the Copenhagen and Oracle loaders go through
        /// AddDependencyIfExists.
        /// </summary>
        public override List<System.Type> GetRequiredTypes() {
            List<System.Type> required_datas = new List<System.Type> { typeof(KeyMaker.KeyMakerMatrixPassDataLoader) };

            Priterix.Utilities.Architect.AddDependencyIfExists(required_datas, typeof(CopenhagenMatrixPassDataLoader));

            Priterix.Utilities.Architect.AddDependencyIfExists(required_datas, typeof(OracleMatrixPassDataLoader));

            return required_datas;
        }

        protected override void LoadingData(TileContainersProxyCollection tile_containers_proxy_collection, List<MatrixPassDataBase> required_datas) {
            List<MatrixPassDataLoaderBase> copenhagen_pass_loaders = Matrix.sSinglton.FindDataLoaders(typeof(CopenhagenMatrixPassDataLoader));
            // Only the first Copenhagen loader found is used. A null or empty result builds the
            // grids right away.
            if (copenhagen_pass_loaders != null && copenhagen_pass_loaders.Count > 0) {
                CopenhagenMatrixPassDataLoader copenhagen_pass_loader = copenhagen_pass_loaders[0] as CopenhagenMatrixPassDataLoader;
                // required_datas is captured, so the deferred call gets the same pass data.
                copenhagen_pass_loader.RegisterOnLayoutOrdersHandled(data => {
                    GenerateGrids(required_datas);
                });
            } else {
                GenerateGrids(required_datas);
            }
        }

        private void GenerateGrids(List<MatrixPassDataBase> required_datas) {
            Priterix.AI.Pathfinding.Tank.sSingleton.GenerateGrids(Matrix.sSinglton, Matrix.sSinglton.pStructure, required_datas);
        }

        protected override void UnloadingData(SceneExitModeEnum exit_mode) {
            Priterix.AI.Pathfinding.Tank.sSingleton.LevelUnloaded(exit_mode);
        }

        #endregion
    }
}
