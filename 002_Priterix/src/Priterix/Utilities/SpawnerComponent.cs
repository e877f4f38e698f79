/*
 * Spawns pooled objects in batches from Start and refills when few are left alive. It counts
 * deaths through each instance's PooledObjectComponent release event. When the quota is used up
 * and nothing is alive, it disables itself and enables the next spawners. Those run their own
 * Start when enabled for the first time, which chains spawn waves.
 */
namespace Priterix.Utilities {
    using UnityEngine;
    using Valrarel.Handle;
    using Valrarel.Spawn;
    using Valrarel.Pool;

    public class SpawnerComponent : MonoBehaviour {

        [SerializeField] private PrefabHandle m_spawningObject;
        [SerializeField] private int m_totalCount;
        private int m_spawnedTotalCount;
        [SerializeField] private int m_lessThanToSpawn;
        [SerializeField] private int m_numberToSpawn;
        private int m_spawnedcurrentCount;
        [SerializeField] private SpawnpointsManagerComponent m_spawnpointsManager;

        [SerializeField] private SpawnerComponent[] OnEndSpawners;

        private void Start() {
            m_spawnedTotalCount = 0;
            m_spawnedcurrentCount = 0;
            CheckToSpawn();
        }

        private void CheckToSpawn() {
            // There is no unlimited mode here; a total of 0 or less spawns nothing.
            if (m_spawnedTotalCount < m_totalCount) {
                if (m_spawnedcurrentCount <= m_lessThanToSpawn) {
                    Spawn();
                }
            }
        }

        private void Spawn() {
            int number_to_spawn = Mathf.Min(m_numberToSpawn, m_totalCount - m_spawnedTotalCount);
            Vector3[] positions = m_spawnpointsManager.GetSpawnPositions(number_to_spawn);
            for (int i = 0; i < number_to_spawn; ++i) {
                GameObject new_object = m_spawningObject.AcquireInstance();
                new_object.transform.position = positions[i];
                // Counts an object as dead when it is next released to the pool, so any release
                // counts, not only a death.
                new_object.GetComponent<PooledObjectComponent>().OnNextReleasing += SpawnedObjectDead;
            }
            m_spawnedTotalCount += number_to_spawn;
            m_spawnedcurrentCount += number_to_spawn;
        }

        private void SpawnedObjectDead(PooledObjectComponent pooled_object) {
            m_spawnedcurrentCount--;
            // The refill runs before the end check. With total 5, batch 2 and threshold 0, batches
            // of 2, 2 and 1 follow as each group dies, and the spawner ends after the fifth
            // release.
            CheckToSpawn();
            if (m_spawnedcurrentCount == 0 && m_spawnedTotalCount == m_totalCount) {
                SpawnEnded();
            }
        }

        private void SpawnEnded() {
            enabled = false;
            for (int i = 0; i < OnEndSpawners.Length; ++i) {
                OnEndSpawners[i].enabled = true;
            }
        }
    }
}
