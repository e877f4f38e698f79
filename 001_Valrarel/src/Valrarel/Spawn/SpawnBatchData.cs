/*
 * Serializable settings for one spawner run: prefab handle, total spawn count, alive-count
 * threshold and batch size. WaveBasedSpawnManagerComponent passes these four values unchanged to
 * PooledObjectSpawnerComponent.InitializeParameters when a wave starts.
 */
using Valrarel.Handle;
using UnityEngine;

namespace Valrarel.Spawn
{
    [System.Serializable]
    public class SpawnBatchData
    {
        #region Fields
        [SerializeField]
        PrefabHandle spawning_object_prefab_handle_asset_;
        [SerializeField]
        int total_spawn_count_;
        [SerializeField]
        int less_than_to_spawn_;
        [SerializeField]
        int number_to_spawn_;
        #endregion

        #region Constructors
        /// <summary>
        /// Stores the values exactly as given, with no range checks; the spawner's own checks
        /// decide what zero or negative values do.
        /// </summary>
        public SpawnBatchData(PrefabHandle spawning_object_prefab_handle_asset,
            int total_spawn_count, int less_than_to_spawn, int number_to_spawn)
        {
            spawning_object_prefab_handle_asset_ = spawning_object_prefab_handle_asset;
            total_spawn_count_ = total_spawn_count;
            less_than_to_spawn_ = less_than_to_spawn;
            number_to_spawn_ = number_to_spawn;
        }
        #endregion

        #region Properties
        public PrefabHandle pSpawningObjectPrefabHandleAsset
        {
            get { return spawning_object_prefab_handle_asset_; }
        }
        public int pTotalSpawnCount
        {
            get { return total_spawn_count_; }
        }
        public int pLessThanToSpawn
        {
            get { return less_than_to_spawn_; }
        }
        public int pNumberToSpawn
        {
            get { return number_to_spawn_; }
        }
        #endregion

    }
}
