/*
 * Uses the matrix generation lifecycle to preorder pooled objects instead of producing pass data.
 * When generation starts it opens an ObjectPool preorder, then requests counts per category and
 * per prefab handle. It then subscribes to the matrix-generated event, whose handler closes the
 * preorder and logs if show_log_ is set.
 */
using Valrarel;
using Valrarel.Pool;
using System.Collections.Generic;
using UnityEngine;

namespace Priterix.LevelGeneration.Pool
{
    public class PoolMatrixPassDataGenerator : MatrixPassDataGeneratorBase
    {
        [PairPropertyDrawer(1, 0.6f)]
        [SerializeField]
        private List<PrefabHandleCountPair> preorder_handles_;

        [PairPropertyDrawer(2, 0.6f)]
        [SerializeField]
        private List<EnumIntCountPair> preorder_categories_;

        [SerializeField]
        private bool show_log_;

        /// <summary>
        /// Returns null: this generator contributes no pass data, only the preorder side effects
        /// below.
        /// </summary>
        public override MatrixPassDataBase GenerateData(TileContainersProxyCollection tile_containers_proxy_collection, MatrixPassDataCollection data_collection)
        {
            return null;
        }

        public override void MatrixGenerationStarted()
        {
            base.MatrixGenerationStarted();

            ObjectPool.sSingleton.StartPreorder();
            for (int i = 0; i < preorder_categories_.Count; i++)
            {
                EnumIntCountPair pair = preorder_categories_[i];
                int category = pair.pPair1.enum_int_;
                int preorder_count = pair.pPair2;

                ObjectPool.sSingleton.PreorderCategory(category, preorder_count);
            }

            for (int i = 0; i < preorder_handles_.Count; i++)
            {
                Valrarel.PrefabHandleCountPair pair = preorder_handles_[i];

                Valrarel.Handle.PrefabHandle prefab_handle = pair.pPair1;
                int preorder_count = pair.pPair2;

                ObjectPool.sSingleton.PreorderHandle(prefab_handle, preorder_count);
            }

            // Subscribing after all preorder requests means FinishPreorder runs only once
            // generation completes, after everything was queued.
            Matrix.sSinglton.pLevelDesignParameters.OnMatrixGenerated += PLevelDesignParameters_OnMatrixGenerated;
        }

        private void PLevelDesignParameters_OnMatrixGenerated()
        {
            // Unsubscribes itself first, so the handler fires once per generation and the next
            // MatrixGenerationStarted can subscribe again without stacking handlers.
            Matrix.sSinglton.pLevelDesignParameters.OnMatrixGenerated -= PLevelDesignParameters_OnMatrixGenerated;
            ObjectPool.sSingleton.FinishPreorder(show_log_);
        }
    }
}
