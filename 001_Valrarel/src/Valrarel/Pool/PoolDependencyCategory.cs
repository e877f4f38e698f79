/*
 * Groups prefab handles with the count each needs, and links categories through the transform
 * hierarchy, so preordering one category also preorders every ancestor category. ObjectPool
 * collects the categories by id in Awake and calls PreorderDependencies from FinishPreorder.
 */
namespace Valrarel.Pool
{
    using Handle;
    using System.Collections.Generic;
    using UnityEngine;

    public class PoolDependencyCategory : MonoBehaviour
    {
        //public ///////////////////////////////////////
        //properties
        public PoolDependencyCategory pParent
        {
            get
            {
                if (!this.is_parent_initialized_)
                {
                    // Cached on first read; the search starts at the parent transform, so the
                    // category never finds itself.
                    this.parent_ = this.transform.parent != null ? this.transform.parent.GetComponentInParent<PoolDependencyCategory>() : null;
                    this.is_parent_initialized_ = true;
                }

                return this.parent_;
            }
        }

        public int pID
        {
            get
            {
                return this.id_.enum_int_;
            }
        }

        //functions
        public void PreorderDependencies(int count)
        {
            //preorder self
            for (int i = 0; i < this.dependencies_.Count; ++i)
            {
                PrefabHandleCountPair prefab_count = dependencies_[i];

                PrefabHandle prefab = prefab_count.pPair1;
                int req_count = prefab_count.pPair2;

                // Multiplies the requested count by the per-prefab count; for example, 3 requested
                // with a pair count of 2 adds 6 for that prefab.
                ObjectPool.sSingleton.PreorderHandle(prefab, count * req_count);
            }

            //preorder parent
            if (this.pParent != null)
            {
                // The parent receives the same count, not the multiplied one.
                this.pParent.PreorderDependencies(count);
            }
        }

        //private////////////////////////////////////////
        //properties
        private bool is_parent_initialized_;
        private PoolDependencyCategory parent_;

        [SerializeField]
        private EnumInt id_;

        [SerializeField]
        [PairPropertyDrawer(1, 0.6f)]
        private List<PrefabHandleCountPair> dependencies_;
    }
}
