/*
 * Game object lifetime helpers: instantiating prefabs, releasing instances (back to the object pool
 * when they are pooled, destroyed otherwise) and light clones that are made without waking up.
 */
using UnityEngine;
using Valrarel.Pool;

namespace Valrarel.Utilities
{
    public static class GameObjectUtility
    {
        #region Instantiation
        /// <summary>
        /// Instantiates the prefab; the instance keeps the prefab's name or gets Unity's '(Clone)' suffix
        /// </summary>
        public static GameObject CreateGameObjectInstance(GameObject prefab, bool keep_prefab_name)
        {
            GameObject instance = Object.Instantiate(prefab);
            if (keep_prefab_name)
            {
                instance.name = prefab.name;
            }

            return instance;
        }

        /// <summary>
        /// Clones the transform's game object while the source is inactive, so none of the clone's
        /// behaviours is woken up (no Awake / OnEnable); the clone is then left active or inactive
        /// </summary>
        public static Transform LightClone(Transform source, bool active)
        {
            GameObject source_game_object = source.gameObject;
            bool was_source_active = source_game_object.activeSelf;

            source_game_object.SetActive(false);
            GameObject clone = Object.Instantiate(source_game_object);
            source_game_object.SetActive(was_source_active);

            clone.name = source_game_object.name;
            if (active)
            {
                clone.SetActive(true);
            }

            return clone.transform;
        }
        #endregion

        #region Release
        /// <summary>
        /// Releases the instance: a pooled instance goes back to the object pool, any other one is destroyed.
        /// With separate_before_release, the pooled objects under it are detached and pooled one by one first.
        /// </summary>
        public static void Release(this GameObject instance, bool separate_before_release = false)
        {
            if (instance == null)
            {
                return;
            }

            ObjectPool object_pool = ObjectPool.sSingleton;
            bool is_pooled = instance.GetComponent<PooledObjectComponent>() != null;
            if (object_pool != null && (is_pooled || separate_before_release))
            {
                object_pool.ReleaseInstance(instance, separate_before_release);
            }

            if (object_pool == null || !is_pooled)
            {
                Object.Destroy(instance);
            }
        }
        #endregion
    }
}
