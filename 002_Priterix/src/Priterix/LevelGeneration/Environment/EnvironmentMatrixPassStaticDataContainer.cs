/*
 * MonoBehaviour that exposes the tile prefab handle the environment loader spawns from. It becomes
 * reachable through a static singleton that Awake sets.
 */
using System;
using UnityEngine;

using Valrarel.Handle;



namespace Priterix.LevelGeneration.Environment
{
    public class EnvironmentMatrixPassStaticDataContainer : MonoBehaviour
    {
        [SerializeField]
        private PrefabHandle tile_prefab_handle_;



        #region EnvironmentMatrixPassStaticDataContainerStandards
        public static EnvironmentMatrixPassStaticDataContainer sSingleton
        {
            get;
            private set;
        }

        public PrefabHandle pTilePrefabHandle
        {
            get { return tile_prefab_handle_; }
        }
        #endregion



        #region MonoBehaviour
        // Awake is called when the script instance is being loaded.
        private void Awake()
        {
            // Whichever instance runs Awake last becomes the singleton; the loader reads it, so it
            // must have awoken first.
            sSingleton = this;
        }
        #endregion
    }
}
