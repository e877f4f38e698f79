/*
 * Declares the per-layer fog settings and a matrix pass that spawns up to two fog layers, down and
 * top, when the level loads. Each enabled layer gets a new container object under the Matrix
 * transform, with a FogLayer that builds its rails from the tile map. Disabled parameter sets are
 * ignored.
 */
using Valrarel.Handle;
using Valrarel.Pool;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Priterix.LevelGeneration.Fog
{
    [Serializable]
    public class FogParameters : Valrarel.IValrarelClonable, Valrarel.IValrarelClonable<FogParameters>
    {
        [SerializeField]
        private bool is_enabled_;
        [SerializeField]
        PrefabHandle prefab_handle_;
        [SerializeField]
        Material material_;
        [SerializeField]
        Valrarel.RangeValue speed_range_;
        [SerializeField]
        Color color_;
        [SerializeField]
        float rails_distance_;
        [SerializeField]
        Valrarel.RangeValue rail_offset_range_;
        [SerializeField]
        Valrarel.RangeValue horizontal_distance_range_;

        public bool pIsEnabled { get{ return is_enabled_; } }
        public PrefabHandle pPrefabHandle { get { return prefab_handle_; } }
        public Material pMaterial { get { return material_; } }
        public Valrarel.RangeValue pSpeedRange { get { return speed_range_; } }
        public Color pColor { get { return color_; } }
        public float pRailsDistance { get { return rails_distance_; } }
        public Valrarel.RangeValue pRailOffsetRange { get { return rail_offset_range_; } }
        public Valrarel.RangeValue pHorizontalDistanceRange { get { return horizontal_distance_range_; } }

        /// <summary>
        /// The three range values are cloned through their own Clone. The remaining fields are
        /// assigned directly, so the prefab handle and material are shared with the source.
        /// </summary>
        public FogParameters Clone()
        {
            return new FogParameters()
            {
                is_enabled_ = is_enabled_,
                prefab_handle_ = prefab_handle_,
                material_ = material_,
                speed_range_ = speed_range_.Clone(),
                color_ = color_,
                rails_distance_ = rails_distance_,
                rail_offset_range_ = rail_offset_range_.Clone(),
                horizontal_distance_range_ = horizontal_distance_range_.Clone()
            };
        }

        public object ObjectClone()
        {
            return Clone();
        }
    }

    public class FogMatrixPassDataLoader : MatrixPassDataLoaderBase
    {
        public FogParameters pDownFog { get { return down_fog_; } }
        public FogParameters pTopFog { get { return top_fog_; } }

        [SerializeField]
        FogParameters down_fog_;
        [SerializeField]
        FogParameters top_fog_;

        public override List<Type> GetRequiredDataTypes()
        {
            return null;
        }

        protected override void LoadingData(TileContainersProxyCollection tile_containers_proxy_collection, List<MatrixPassDataBase> required_datas)
        {
            // The down layer is created first, so its container comes before the top layer's under
            // the Matrix.
            AddFogLayer(down_fog_);
            AddFogLayer(top_fog_);
        }

        /// <summary>
        /// Does nothing unless the parameters are enabled. Each call adds a separate container, so
        /// calling it twice with the same parameters creates two layers.
        /// </summary>
        public void AddFogLayer(FogParameters fog_parameters)
        {
            if (fog_parameters.pIsEnabled)
            {
                GameObject container = new GameObject("Fog Layer Container");
                container.transform.parent = Matrix.sSinglton.transform;
                FogLayer fog_layer = container.AddComponent<FogLayer>();
                fog_layer.InitializeFogLayer(fog_parameters, Matrix.sSinglton.pTileMap);
            }
        }

        protected override void UnloadingData(SceneExitModeEnum exit_mode)
        {

        }
    }
}
