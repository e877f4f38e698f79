/*
 * Base for passes that consume generated data. LoadData runs the subclass's LoadingData, marks the
 * pass loaded, then notifies its subscribers. UnloadData clears the flag after UnloadingData runs.
 * Dependency lists default to null, and the load time defaults to Immediate.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Valrarel;

namespace Priterix.LevelGeneration
{
    public abstract class MatrixPassDataLoaderBase : MonoBehaviour, IDependency
    {
        private MatrixPassLoadedDelegate on_loaded_;

        public bool pIsLoaded { get; private set; }

        public MatrixPassDataLoaderBase()
        {
            pIsLoaded = false;
        }

        private void RaiseOnLoaded(MatrixPassDataCollection data_collection)
        {
            if (on_loaded_ != null)
            {
                on_loaded_.Invoke(data_collection);
            }
        }

        public virtual MatrixPassDataLoadTimeEnum GetFirstRequiredLoadTime()
        {
            return MatrixPassDataLoadTimeEnum.Immediate;
        }

        public virtual List<Type> GetRequiredDataTypes()
        {
            return null;
        }

        public virtual List<Type> GetRequiredTypes()
        {
            return null;
        }

        public virtual List<Type> GetDependentTypes()
        {
            return null;
        }

        /// <summary>
        /// A subscriber added after loading is invoked at once, and it receives the Matrix
        /// singleton's collection rather than the collection passed to LoadData.
        /// </summary>
        public void RegisterOnLoaded(MatrixPassLoadedDelegate on_loaded)
        {
            on_loaded_ += on_loaded;
            // for situation when level has been already loaded (before OnLoaded was registered)
            if (pIsLoaded)
            {
                on_loaded.Invoke(Matrix.sSinglton.pMatrixPassDataCollection);
            }
        }

        /// <summary>
        /// If LoadingData throws, pIsLoaded stays false and no subscriber is notified.
        /// </summary>
        public void LoadData(TileContainersProxyCollection tile_containers_proxy_collection, MatrixPassDataCollection data_collection, List<MatrixPassDataBase> required_datas)
        {
            LoadingData(tile_containers_proxy_collection, required_datas);
            pIsLoaded = true;
            RaiseOnLoaded(data_collection);
            
        }

        protected abstract void LoadingData(TileContainersProxyCollection tile_containers_proxy_collection, List<MatrixPassDataBase> required_datas);

        public void UnloadData(SceneExitModeEnum exit_mode)
        {
            UnloadingData(exit_mode);
            // Subscribers stay registered, so they are notified again on the next LoadData.
            pIsLoaded = false;
        }
        protected abstract void UnloadingData(SceneExitModeEnum exit_mode);
    }
}
