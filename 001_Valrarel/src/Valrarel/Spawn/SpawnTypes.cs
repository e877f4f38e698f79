/*
 * Callback signatures for spawner events, for spawn events that also pass the pooled object
 * involved, and for the wave-based spawn manager.
 */
using UnityEngine;

namespace Valrarel.Spawn
{
    public delegate void SpawnerComponentEventDelegate(PooledObjectSpawnerComponent spawner_component);
    public delegate void SpawnerComponentSpawnEventDelegate(PooledObjectSpawnerComponent spawner_component, Pool.PooledObjectComponent pooled_object_component);
    public delegate void WaveBasedSpawnManagerEventDelegate(WaveBasedSpawnManagerComponent wave_based_spawn_manager_component);
}
