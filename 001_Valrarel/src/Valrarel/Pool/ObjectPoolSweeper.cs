/*
 * Trims the pools of prefabs that have gone unused. For each handle it counts how many
 * acquisitions of other handles have happened since its own last one. In the next Update it
 * empties the idle instances of any handle whose count is above sweep_threshold_.
 */
namespace Valrarel.Pool
{
    using System.Collections.Generic;
    using UnityEngine;
    using Valrarel.Handle;
    using UnityEngine.Assertions;

    public class ObjectPoolSweeper : MonoBehaviour
    {
        //engine callbacks
        private void Start()
        {
            this.counters_ = new List<int>();
            this.keys_ = new List<PrefabHandle>();
            // Needs ObjectPool.Awake to have set the singleton first.
            ObjectPool.sSingleton.OnAcquire += this.OnAcquire;
        }

        private void Update()
        {
            if (this.needs_sweep_)
            {
                for (int i = this.counters_.Count - 1; i >= 0; --i)
                {
                    if (this.counters_[i] > this.sweep_threshold_)
                    {
                        // A count of 0 with destroy_excess only destroys every idle instance and
                        // creates none. With a threshold of 3, a handle is swept after four
                        // acquisitions of other handles.
                        ObjectPool.sSingleton.SetEntryCapacity(this.keys_[i], 0, true, false, false);
                    }
                }

                this.needs_sweep_ = false;
            }
        }

        private void OnAcquire(PrefabHandle key_asset)
        {
            this.needs_sweep_ = true;

            bool founded = false;
            for (int i = this.counters_.Count - 1; i >= 0; --i)
            {
                if (this.keys_[i] == key_asset)
                {
                    founded = true;
                    this.counters_[i] = 0;
                }
                else
                {
                    ++this.counters_[i];
                }
            }

            if (!founded)
            {
                this.counters_.Add(0);
                this.keys_.Add(key_asset);
            }
        }

        //private/////////////////////////////////////////
        //properties
        [SerializeField]
        private int sweep_threshold_;

        private List<int> counters_;
        private List<PrefabHandle> keys_;
        private bool needs_sweep_;
    }
}
