/*
 * Keeps per-prefab pools of reusable GameObjects and hands them out and takes them back through
 * one static instance. Each ObjectPoolEntry owns the idle instances of one PrefabHandle.
 * AcquireInstance finds or creates the entry, takes an instance from it and marks its
 * PooledObjectComponent acquired. ReleaseInstance matches the component's stored handle id back to
 * an entry. Preordering runs in three steps: StartPreorder clears the tallies, PreorderCategory
 * and PreorderHandle add counts, and FinishPreorder turns the counts into entry capacities. Awake
 * must run first, because it sets the singleton and builds the dictionaries the preorder calls
 * use.
 */
namespace Valrarel.Pool
{
    using Valrarel.Handle;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.Assertions;
    using Utilities;

    [AddComponentMenu ("Gameplay/ObjectPool")]
    public class ObjectPool : MonoBehaviour
    {
        //properties
        public event System.Action<PrefabHandle> OnAcquire;

        /// <summary>
        /// In play mode this returns the instance registered by Awake, which is null until Awake
        /// has run; outside play mode it searches the scene and caches the first pool it finds.
        /// </summary>
        public static ObjectPool sSingleton
        {
            get
            {
                if (Application.isPlaying)
                {
                    return sPrivateSingleton;
                }

                if (sEditorPrivateSingleton == null)
                {
                    sEditorPrivateSingleton = GameObject.FindObjectOfType<ObjectPool>();
                }

                return sEditorPrivateSingleton;
            }
        }

        //private methods
        private void Awake()
        {
            sPrivateSingleton = this;
            this.is_active = true;
            this.pool_object_transform_ = this.transform;
            // Builds each serialized entry's container and initial instances under this object,
            // with logging on.
            for (int i = 0; i < entries_.Count; ++i)
            {
                entries_[i].FillPool(this.pool_object_transform_, true);
            }

            this.InitializeDependencyCategories();
        }

        private void OnEnable()
        {
            this.is_active = true;
        }

        private void OnDisable()
        {
            this.is_active = false;
        }

        private void Update()
        {
            // A rate of zero or less turns the periodic check off; otherwise the rate is the
            // number of checks per second.
            if (pool_items_check_rate_ > 0)
            {
                float rate = 1.0f / this.pool_items_check_rate_;
                this.timer_ += global::Time.deltaTime2;
                if (this.timer_ >= rate)
                {
                    // Keeps the leftover instead of zeroing, so with a period of 0.25 a timer of
                    // 0.3 restarts at 0.05 and the checks stay evenly spaced.
                    this.timer_ = this.timer_ % rate;
                    for (int i = 0; i < entries_.Count; ++i)
                    {
                        entries_[i].CheckPool();
                    }
                }
            }
        }

        private void InitializeDependencyCategories()
        {
            this.dependency_categories_ = new Dictionary<int, PoolDependencyCategory>();
            PoolDependencyCategory[] dependencies = GetComponentsInChildren<PoolDependencyCategory>();

            for (int i = 0; i < dependencies.Length; ++i)
            {
                PoolDependencyCategory dependency = dependencies[i];
                int id = dependency.pID;
                // Dictionary.Add throws if two child categories share an id, so ids must be unique
                // among this object's descendants.
                dependency_categories_.Add(id, dependency);
            }

            // PreorderCategory and PreorderHandle write into these, so they need Awake to have
            // created them.
            this.preordered_categories_ = new Dictionary<int, int>();
            this.preordered_handles_ = new Dictionary<PrefabHandle, int>();
        }

        public void StartPreorder()
        {
            this.is_preorder_started_ = true;
            this.preordered_categories_.Clear();
            this.preordered_handles_.Clear();
        }

        public void FinishPreorder(bool show_log)
        {
            // Categories are expanded first. PreorderDependencies calls back into PreorderHandle,
            // which still accepts counts because the started flag is cleared only at the end, so
            // the handle loop below sees those counts.
            foreach (var kvp in this.preordered_categories_)
            {
                int category_id = kvp.Key;
                int count = kvp.Value;
                // The indexer throws if a category id was preordered that no child category
                // carries.
                PoolDependencyCategory dependency_category =
                    dependency_categories_[category_id];

                dependency_category.PreorderDependencies(count);
            }

            foreach (var kvp in this.preordered_handles_)
            {
                PrefabHandle key = kvp.Key;
                int requested_count = kvp.Value;
                // The handle turns its tally into a target capacity; a negative result skips that
                // handle.
                int capacity = key.GetPreorderCount(requested_count);
                if (capacity >= 0)
                {
                    if (show_log)
                    {
                        Debug.Log(
                            "'" + key.name + "' Preorder: requested_count=" + requested_count + ", count=" + capacity);
                    }

                    // Create-only mode grows a pool or makes a missing entry, but never shrinks a
                    // pool that is already larger.
                    this.SetEntryCapacity(key, capacity, false, true, show_log);
                }
            }

            this.is_preorder_started_ = false;
        }

        public void PreorderCategory(int category_id, int count = 1)
        {
            // Outside a StartPreorder/FinishPreorder window the request is ignored.
            if (this.is_preorder_started_)
            {
                DictionaryUtility.SafeAddToItem(this.preordered_categories_, category_id, count);
            }
        }

        public void PreorderHandle(PrefabHandle handle, int count = 1)
        {
            if (is_preorder_started_)
            {
                DictionaryUtility.SafeAddToItem(preordered_handles_, handle, count);
                handle.PreorderDependencies(count);
            }
        }

        public GameObject AcquireInstance(PrefabHandle key_asset, bool pooled_only_ = false)
        {
            //if requested object is already instantiated
            for (int i = 0; i < entries_.Count; ++i)
            {
                ObjectPoolEntry entry = entries_[i];
                if (entry.CheckKey(key_asset))
                {
                    return this.AcquireInstanceFromEntry(key_asset, pooled_only_, entry, false);
                }
            }

            // With pool-only set, either here or on the component, a prefab that never got an
            // entry is logged as an error instead of being given one.
            if (force_pool_only_ || pooled_only_)
            {
                Debug.LogError(
                    "No pool entry for '" + key_asset.name + "'",
                    key_asset);

                return null;
            }

            //create a new entry
            ObjectPoolEntry new_pool_entry = new ObjectPoolEntry(
                key_asset, 1,
                this.transform, false);

            this.entries_.Add(new_pool_entry);
            return this.AcquireInstanceFromEntry(
                key_asset, pooled_only_,
                new_pool_entry, false);
        }

        private GameObject AcquireInstanceFromEntry(
            PrefabHandle key_asset,
            bool pooled_only_,
            ObjectPoolEntry pool_entry,
            bool show_log)
        {
            var instance = pool_entry.GetObject(show_log, pooled_only_ || force_pool_only_);
            if (instance == null)
            {
                return null;
            }

            var POC = instance.GetComponent<PooledObjectComponent>();
            // An instance without PooledObjectComponent cannot be matched back to an entry on
            // release, so it is refused here.
            if (POC == null)
            {
                Debug.LogError(
                    "'" + key_asset.name + "' doesn't have PooledObjectComponent.",
                    key_asset);

                return null;
            }

            POC.Acquired();
            if (OnAcquire != null)
            {
                OnAcquire(key_asset);
            }

            return instance;
        }

        public void ReleaseInstance(GameObject instance, bool separate_before_release = false)
        {
            // While the pool is disabled, releases are ignored and the instance stays where it is.
            if (!this.is_active)
            {
                return;
            }

            if (separate_before_release)
            {
                var poc_all = instance.GetComponentsInChildren<PooledObjectComponent>(true);
                // Every part is detached before any is released, so each one goes into its own
                // entry's container and is not pooled inside another pooled object's hierarchy.
                for (int i = 0; i < poc_all.Length; ++i)
                {
                    poc_all[i].transform.SetParent(null);
                }

                for (int i = 0; i < poc_all.Length; ++i)
                {
                    this.ReleaseInstance(poc_all[i].gameObject, false);
                }
            }
            else
            {
                var POC = instance.GetComponent<PooledObjectComponent>();
                // An id of -1 marks an object that started in the scene and was not cloned by an
                // entry, so it is destroyed rather than pooled.
                if (POC.pHandleInstanceID.Equals(-1))
                {
                    POC.GoToPool();
                    Destroy(instance);
                    return;
                }

                // Entries are matched by the handle instance id stamped on the component when the
                // entry cloned it.
                for (int i = 0; i < entries_.Count; ++i)
                {
                    ObjectPoolEntry entry = entries_[i];
                    if (entry.CheckHandleInstanceID(POC.pHandleInstanceID))
                    {
                        POC.GoToPool();
                        entry.PoolObject(instance);
                        return;
                    }
                }

                Debug.LogError(
                    "No pool entry for '" + instance.name + "'",
                    instance);
            }
        }

        public void ReleaseAllPoolableGameObjectsInScene(bool release_dont_destroys)
        {
            // Without the inactive flag this finds only active objects, so instances already idle
            // in the pool are left alone.
            var pooled_objects = GameObject.FindObjectsOfType<PooledObjectComponent>();

            bool[] firstpass_separate = new bool[pooled_objects.Length];
            for (int i = 0; i < pooled_objects.Length; ++i)
            {
                if (!release_dont_destroys)
                {
                    //Just Release what is not marked as dont_destroy
                    if (pooled_objects[i].GetComponentInParent<DontDestroyComponent>() != null)
                    {
                        firstpass_separate[i] = false;
                        continue;
                    }
                }

                firstpass_separate[i] = true;
                // The first pass detaches every selected object, so a later release does not carry
                // other selected objects along inside a released parent.
                pooled_objects[i].DeatachFromParent();
            }

            //separate pooled object from scene
            //firstpass
            for (int i = 0; i < pooled_objects.Length; ++i)
            {
                if (firstpass_separate[i])
                {
                    this.ReleaseInstance(pooled_objects[i].gameObject, true);
                }
            }
        }

        public void SetEntryCapacity(PrefabHandle key_asset, int count, bool destroy_excess, bool create_lacking, bool show_log)
        {
            for (int i = 0; i < entries_.Count; ++i)
            {
                ObjectPoolEntry entry = entries_[i];
                if (entry.CheckKey(key_asset))
                {
                    entry.SetCapacity(count, destroy_excess, create_lacking, show_log);
                    return;
                }
            }

            // An unknown key gets a new entry filled to count only when creating is allowed;
            // otherwise the call does nothing.
            if (create_lacking)
            {
                ObjectPoolEntry new_pool_entry = new ObjectPoolEntry(
                    key_asset, count,
                    this.transform, false);

                this.entries_.Add(new_pool_entry);
            }
        }

        //properties
        [SerializeField]
        [HideInInspector]
        private List<ObjectPoolEntry> entries_;

        /// <summary>
        /// When set, every acquire behaves as pool-only and nothing is created on demand.
        /// </summary>
        [SerializeField]
        private bool force_pool_only_;

        [SerializeField]
        private float pool_items_check_rate_;

        //privates
        private static ObjectPool sPrivateSingleton;
        private static ObjectPool sEditorPrivateSingleton;

        private Transform pool_object_transform_;
        /// <summary>
        /// Cleared by OnDisable so that ReleaseInstance ignores calls while the component is
        /// disabled.
        /// </summary>
        private bool is_active;
        private float timer_;

        private Dictionary<int, PoolDependencyCategory> dependency_categories_;
        /// <summary>
        /// True between StartPreorder and FinishPreorder.
        /// </summary>
        private bool is_preorder_started_;
        private Dictionary<int, int> preordered_categories_;
        /// <summary>
        /// Requested counts per handle, summing direct requests and those derived from categories.
        /// </summary>
        private Dictionary<PrefabHandle, int> preordered_handles_;
    }
}
