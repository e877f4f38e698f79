/*
 * Matrix pass loader that spawns the level camera. On load it creates the camera from a prefab
 * handle, parents it under the matrix, pushes the camera manager's handles and forces an update
 * before fading in. On unload it pops those handles again. Its single required type is the players
 * loader.
 */
using Valrarel.Handle;
using System;
using System.Collections.Generic;
using UnityEngine;
using Priterix.CameraManager;
using Priterix.LevelGeneration.Players;
using Priterix.Utilities;

namespace Priterix.LevelGeneration.CameraManager
{
    public class CameraMatrixPassDataLoader : MatrixPassDataLoaderBase
    {
        [SerializeField]
        private PrefabHandle camera_prefab_handle_;
        
        /// <summary>
        /// Assigned only in LoadingData; UnloadingData dereferences it, so unloading before loading
        /// would hit null.
        /// </summary>
        private LevelCameraManager camera_manager_;

        //Methods
        //------------------------------
        public override List<Type> GetRequiredTypes()
        {
            List<Type> types = new List<Type>();
            types.Add(typeof(PlayersMatrixPassDataLoader));
            return types;
        }
        //------------------------------
        protected override void LoadingData(TileContainersProxyCollection tile_containers_proxy_collection, List<MatrixPassDataBase> required_datas)
        {
            var camera = this.camera_prefab_handle_.AcquireInstance();
            camera.transform.SetParent(Matrix.sSinglton.transform);
            this.camera_manager_ = camera.GetComponent<LevelCameraManager>();
            this.camera_manager_.PushHandles();
            CameraManagerComponent.sSingleton.ForceUpdate(true);
            CinematicUtility.FadeIn(null);
        }
        //------------------------------
        protected override void UnloadingData(SceneExitModeEnum exit_mode)
        {
            this.camera_manager_.PopHandles();
        }
    }
}
