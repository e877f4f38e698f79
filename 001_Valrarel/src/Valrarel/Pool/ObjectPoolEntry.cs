/*
 * Holds the idle instances of one prefab handle in a first-in, first-out list, parked inactive
 * under a container GameObject made for the entry. FillPool builds the container and the initial
 * instances. GetObject hands an instance out and clones a new one when allowed, PoolObject takes
 * one back, and SetCapacity grows or shrinks the idle list. Each clone is stamped with the
 * handle's instance id through its PooledObjectComponent, which is how ObjectPool finds this entry
 * again on release.
 */
namespace Valrarel.Pool
{
    using Valrarel.Handle;
    using System.Collections.Generic;
    using System.Text;
    using UnityEngine;
    using Utilities;

    [System.Serializable]
    public class ObjectPoolEntry
    {
        //constructor
        public ObjectPoolEntry(
            PrefabHandle game_object,
            int count,
            Transform objct_pool_parent_transform,
            bool show_log)
        {
            this.game_object_ = game_object;
            this.count_ = count;
            this.FillPool(objct_pool_parent_transform, show_log);
        }

        //private methods
        private string GetLogName()
        {
            return game_object_.name + "ObjectPoolEntry";
        }

        //properties
        public PrefabHandle pGameObjectPoolKey
        {
            get
            {
                return this.game_object_;
            }
        }

        /// <summary>
        /// Cached on first use; FillPool clears the cache, so the id is read again after each
        /// refill.
        /// </summary>
        public int pHandleInstanceID
        {
            get
            {
                if (!this.is_handle_instance_id_valid_)
                {
                    this.handle_instance_id_ = this.game_object_.GetInstanceID();
                    this.is_handle_instance_id_valid_ = true;
                }

                return this.handle_instance_id_;
            }
        }

        //methods
        public bool CheckHandleInstanceID(int handle_instance_id)
        {
            // An entry whose handle is missing matches nothing.
            if (game_object_ == null)
            {
                return false;
            }

            return this.pHandleInstanceID.Equals(handle_instance_id);
        }

        public bool CheckKey(PrefabHandle key_asset)
        {
            if (game_object_ == null)
            {
                return false;
            }

            return game_object_.Equals(key_asset);
        }

        private GameObject CreateInstance(bool show_log)
        {
            var obj = game_object_.ForceClonePrefab();
            var poc = obj.GetComponent<PooledObjectComponent>();
            if (poc != null)
            {
                // Stamps the clone with this entry's handle id and counts it on the container.
                poc.Created(this.pHandleInstanceID);
                ++this.pool_parent_.pCurrentCount;
                return obj;
            }

            //else
            if (show_log)
            {
                StringBuilder str = new StringBuilder();
                str.Append("Can't create gameobject instance because '");
                str.Append(game_object_.name);
                str.Append("' doesn't have PooledObjectComponent!");

                LogUtility.Log("PooledObjectKeyAsset", str.ToString(), LogTypeEnum.Error);
            }

            return obj;
        }

        private void DisableInstance(GameObject instance)
        {
            if (instance == null)
            {
                LogUtility.Log(GetLogName(), "Destoyed instance is returning to pool!", LogTypeEnum.Error);
            }
            else
            {
                // Needs FillPool to have built the container; the instance is parked inactive
                // under it and keeps its world position.
                if (this.pool_parent_transform_ != null)
                {
                    instance.SetActive(false);
                    instance.transform.SetParent(this.pool_parent_.transform, true);
                }
            }
        }

        private void GetInstanceReady(GameObject instance)
        {
            // Detached to the scene root before it is activated.
            instance.transform.SetParent(null);
            instance.SetActive(true);
        }

        public void PoolObject(GameObject instance)
        {
            this.DisableInstance(instance);
            pool_.Add(instance);
        }

        public GameObject GetObject(bool show_log, bool only_pooled)
        {
            // Takes the oldest idle instance, so instances are reused in the order they came back.
            if (pool_.Count > 0)
            {
                var obj = pool_[0];
                pool_.RemoveAt(0);

                this.GetInstanceReady(obj);
                return obj;
            }

            //else
            StringBuilder str = new StringBuilder();
            str.Append("No pooled object for entry : ");
            str.Append(game_object_.PrefabName);
            // Cloning on demand is allowed unless only_pooled is set; with it set, an empty pool
            // logs an error and returns null.
            if (!only_pooled)
            {
                if (show_log)
                {
                    LogUtility.Log("POOL", str.ToString(), LogTypeEnum.Warning);
                }

                var go = this.CreateInstance(show_log);
                this.GetInstanceReady(go);
                return go;
            }

            LogUtility.Log("POOL", str.ToString(), LogTypeEnum.Error);
            return null;
        }

        public virtual void FillPool(Transform object_pool_game_object_transform, bool show_log)
        {
            this.is_handle_instance_id_valid_ = false;
            if (game_object_ != null)
            {
                // Each call makes a new container and replaces pool_ with a new list of count_
                // fresh instances.
                GameObject g = new GameObject("Pool Container - " + game_object_.name);
                this.pool_parent_ = g.AddComponent<PoolEntryParentComponent>();
                this.pool_parent_transform_ = this.pool_parent_.transform;
                g.transform.parent = object_pool_game_object_transform;

                pool_ = new List<GameObject>(count_);
                for (int i = 0; i < count_; ++i)
                {
                    GameObject obj = this.CreateInstance(show_log);
                    this.PoolObject(obj);
                }
            }
        }

        public void SetCapacity(int count, bool destroy_excess, bool create_lacking, bool show_log)
        {
            // Asking for neither mode only logs an error; the new count is still stored.
            if (!destroy_excess && !create_lacking)
            {
                Debug.LogError(
                    "SetCapacity not done properly: destory_exess and create_lacking shouldn't be both false!");
            }

            this.count_ = count;
            if (destroy_excess)
            {
                // Destroys idle instances from the end of the list; for example, 5 idle with a
                // count of 2 destroys 3. Instances that are handed out are not in the list and are
                // not touched.
                while (pool_.Count > count_)
                {

                    GameObject.Destroy(this.pool_[this.pool_.Count - 1]);
                    this.pool_.RemoveAt(this.pool_.Count - 1);
                    --this.pool_parent_.pCurrentCount;
                }
            }

            if (create_lacking)
            {
                while (pool_.Count < count_)
                {
                    GameObject obj = this.CreateInstance(show_log);
                    this.PoolObject(obj);
                }
            }
        }

        public void CheckPool()
        {
            // Reports only the first destroyed slot it finds and removes nothing.
            for (int i = 0; i < this.pool_.Count; ++i)
            {
                if (this.pool_[i] == null)
                {
                    Debug.LogError("There is a distroyed object in '" + this.game_object_ + "' pool!");
                    return;
                }
            }
        }

        //variables
        [SerializeField]
        private int count_;

        [SerializeField]
        private PrefabHandle game_object_;

        /// <summary>
        /// Cache for pHandleInstanceID, valid only while is_handle_instance_id_valid_ is set.
        /// </summary>
        private int handle_instance_id_;
        private bool is_handle_instance_id_valid_;

        /// <summary>
        /// Its count tracks clones made minus those destroyed by SetCapacity.
        /// </summary>
        private PoolEntryParentComponent pool_parent_;
        private Transform pool_parent_transform_;

        private List<GameObject> pool_;
    }
}
