/*
 * Spawns pooled objects in batches at positions from a SpawnpointsManagerComponent and tracks
 * which of them are still alive. Update calls CheckToSpawn every spawn_check_delay_ seconds. While
 * fewer than less_than_to_spawn_ objects are alive, a batch is spawned, until total_spawn_count_
 * objects have been spawned. At that point the component disables itself and raises
 * spawn-finished. Each spawned object stays in alive_objects_ until its OnNextReleasing fires.
 * All-dead is raised once that list is empty while the component is disabled. InitializeParameters
 * uses the list created in Awake and re-enables the component to start a fresh run.
 */
using UnityEngine;
using System.Collections.Generic;
using Valrarel.Pool;
using Valrarel.Events;
using Valrarel.Handle;

using Valrarel.Utilities;
namespace Valrarel.Spawn
{
    public class PooledObjectSpawnerComponent : MonoBehaviour
    {
        #region Fields

        [SerializeField]
        PrefabHandle spawning_object_prefab_handle_asset_;
        /// <summary>
        /// Upper limit on objects spawned during one run, counted by spawned_total_count_.
        /// </summary>
        [SerializeField]
        int total_spawn_count_;
        /// <summary>
        /// A batch is spawned only while the alive count is below this; zero or less ends the run
        /// at the next check.
        /// </summary>
        [SerializeField]
        int less_than_to_spawn_;
        /// <summary>
        /// Largest batch size; the last batch is trimmed to whatever remains of total_spawn_count_.
        /// </summary>
        [SerializeField]
        int number_to_spawn_;

        /// <summary>
        /// Seconds between calls to CheckToSpawn.
        /// </summary>
        [SerializeField]
        float spawn_check_delay_;
        [SerializeField]
        SpawnpointsManagerComponent spawn_point_manager_;
        [SerializeField]
        Transform spawned_objects_parent_transform_;

        // Events
        [SerializeField]
        [ValrarelEvent(typeof(PooledObjectSpawnerComponent), "sender")]
        ValrarelEvent on_spawn_finished_;
        [SerializeField]
        [ValrarelEvent(typeof(PooledObjectSpawnerComponent), "sender")]
        ValrarelEvent on_all_dead_;
        [SerializeField]
        [ValrarelEvent(typeof(PooledObjectSpawnerComponent), "sender", typeof(PooledObjectComponent), "spawned_object")]
        ValrarelEvent on_spawn_;

        /// <summary>
        /// Objects spawned since the last InitializeParameters; never exceeds total_spawn_count_
        /// because Spawn trims each batch.
        /// </summary>
        int spawned_total_count_;
        /// <summary>
        /// Every entry here has Pooled_object_component_OnNextReleasing subscribed, and the
        /// subscription is removed when the entry leaves the list in InitializeParameters.
        /// </summary>
        List<PooledObjectComponent> alive_objects_;
        float timer_;
        #endregion

        #region Events
        // C# Events
        public event SpawnerComponentEventDelegate OnSpawnFinished;
        public event SpawnerComponentEventDelegate OnAllDead;
        public event SpawnerComponentSpawnEventDelegate OnSpawn;
        #endregion

        #region Event Raisers

        /// <summary>
        /// Raises both the inspector-wired ValrarelEvent and the C# event, with this component as
        /// sender.
        /// </summary>
        void RaiseOnSpawnFinished()
        {
            // Valrarel Event
            on_spawn_finished_.InvokeEvent(this, this);

            // C# Event
            if (OnSpawnFinished != null)
                OnSpawnFinished(this);
        }
        void RaiseOnAllDead()
        {
            // Valrarel Event
            on_all_dead_.InvokeEvent(this, this);

            // C# Event
            if (OnAllDead != null)
                OnAllDead(this);
        }
        void RaiseOnSpawn(PooledObjectComponent pooled_object_component)
        {
            // Valrarel Event
            on_spawn_.InvokeEvent(this, this, pooled_object_component);

            // C# Event
            if (OnSpawn != null)
                OnSpawn(this, pooled_object_component);
        }
        #endregion

        #region MonoBehaviour Methods

        void Awake()
        {
            alive_objects_ = new List<PooledObjectComponent>();
        }
        void Update()
        {
            timer_ += Time.deltaTime2;

            // Subtracting the delay, rather than zeroing the timer, keeps the leftover time: with
            // a delay of 0.5 and a timer of 0.52, 0.02 carries into the next interval. At most one
            // check runs per frame.
            if (timer_ > spawn_check_delay_)
            {
                timer_ -= spawn_check_delay_;
                CheckToSpawn();
            }
        }
        #endregion

        #region Methods

        public void InitializeParameters(
            PrefabHandle spawning_object_prefab_handle_asset,
            int total_spawn_count,
            int less_than_to_spawn,
            int number_to_spawn)
        {
            spawning_object_prefab_handle_asset_ = spawning_object_prefab_handle_asset;
            total_spawn_count_ = total_spawn_count;
            less_than_to_spawn_ = less_than_to_spawn;
            number_to_spawn_ = number_to_spawn;

            // Starting the timer at the delay makes the first check run on the next Update that
            // adds any positive time, so the first batch does not wait a full delay.
            timer_ = spawn_check_delay_;
            spawned_total_count_ = 0;

            // Unsubscribes from the previous run's objects so their later release cannot shrink
            // the new list or raise all-dead for the new run; the objects themselves are left as
            // they are.
            while (alive_objects_.Count > 0)
            {
                int index = alive_objects_.Count - 1;
                PooledObjectComponent object_component = alive_objects_[index];
                object_component.OnNextReleasing -= Pooled_object_component_OnNextReleasing;
                alive_objects_.RemoveAt(index);
            }

            // Re-enabling lets Update run again; SpawnFinished and the wave manager's prewave both
            // disable this component.
            enabled = true;
        }

        void CheckToSpawn()
        {
            // Ends the run once the total is reached, for example with total 10 and 10 spawned, or
            // when the threshold is zero or less.
            if (spawned_total_count_ >= total_spawn_count_ || less_than_to_spawn_ <= 0)
            {
                SpawnFinished();
            }
            else if (alive_objects_.Count < less_than_to_spawn_)
            {
                // Spawn returns false when there is no prefab handle or nothing is left to spawn,
                // and both cases end the run.
                if (!Spawn())
                {
                    SpawnFinished();
                }
            }

        }
        bool Spawn()
        {
            if (spawning_object_prefab_handle_asset_ == null)
                return false;

            // Example: with a batch size of 4, a total of 10 and 8 already spawned, this spawns
            // min(4, 2) = 2.
            int spawn_count = Mathf.Min(number_to_spawn_, total_spawn_count_ - spawned_total_count_);
            if (spawn_count == 0)
                return false;

            // All positions are requested in one call, so an in-order spawnpoint manager advances
            // by spawn_count per batch.
            Vector3[] total_spawn_positions = spawn_point_manager_.GetSpawnPositions(spawn_count);

            for (int i = 0; i < spawn_count; i++)
            {
                GameObject spawned_object_instance = spawning_object_prefab_handle_asset_.AcquireInstance(false);
                spawned_object_instance.transform.SetParent(spawned_objects_parent_transform_);
                spawned_object_instance.transform.position = total_spawn_positions[i];

                // Assumes the instance carries a PooledObjectComponent; its release is what
                // removes it from the alive list.
                PooledObjectComponent spawned_object_component = spawned_object_instance.GetComponent<PooledObjectComponent>();
                alive_objects_.Add(spawned_object_component);
                spawned_object_component.OnNextReleasing += Pooled_object_component_OnNextReleasing;

                RaiseOnSpawn(spawned_object_component);
            }

            // Counted after the loop, so OnSpawn handlers still see the count from before this
            // batch.
            spawned_total_count_ += spawn_count;

            return true;
        }

        /// <summary>
        /// All-dead is raised only while disabled. This happens after SpawnFinished, and also
        /// during the wave manager's prewave, which disables spawners; the manager ignores all-dead
        /// during prewave.
        /// </summary>
        void Pooled_object_component_OnNextReleasing(PooledObjectComponent pooled_object)
        {
            alive_objects_.Remove(pooled_object);

            if (alive_objects_.Count == 0 && enabled == false)
                RaiseOnAllDead();
        }

        /// <summary>
        /// Disabling first makes later releases able to raise all-dead. If nothing is alive now, no
        /// release will come, so all-dead is raised immediately.
        /// </summary>
        void SpawnFinished()
        {
            enabled = false;
            RaiseOnSpawnFinished();

            if (alive_objects_.Count == 0)
                RaiseOnAllDead();
        }
        #endregion

    }

}
