/*
 * Creates one directional light named "Ambient light" under the matrix object when level data
 * loads, taking its colour and intensity from the serialized parameters. It declares no pass data,
 * and unloading does nothing here.
 */
using UnityEngine;
using System.Collections.Generic;
using Priterix.Utilities;
using Priterix.LevelGeneration;

using Priterix.GameManager;

using System;

namespace Priterix.LevelGeneration.Lighting
{
    //-------------------------------------------------------------------
    public class LightingMatrixPassDataLoader : MatrixPassDataLoaderBase
    {
        //-------------------------------------------------------------------
        // Data Members
        [SerializeField]
        private LevelLightParameters light_;
        //-------------------------------------------------------------------
        // Methods
        public override List<Type> GetRequiredDataTypes()
        {
            // No pass data types are declared, and LoadingData never reads required_datas.
            return null;
        }

        protected override void LoadingData(TileContainersProxyCollection tile_containers_proxy_collection, List<MatrixPassDataBase> required_datas)
        {
            GameObject light_gameobject = new GameObject("Ambient light");
            // As a child of the matrix object, the light is destroyed along with that object.
            light_gameobject.transform.parent = Matrix.sSinglton.transform;
            Light light = light_gameobject.AddComponent<Light>();
            light.type = LightType.Directional;
            light.intensity = light_.pIntensity;
            light.color = light_.pColor;
        }

        protected override void UnloadingData(SceneExitModeEnum exit_mode)
        {
        }

        /// <summary>
        /// Virtual with an empty body; subclasses may override it to add lights to a given room.
        /// </summary>
        public virtual void AddLightsToTileContainer(RoomComponent tile_container)
        {

        }
        //-------------------------------------------------------------------
    }
    //-------------------------------------------------------------------
}
