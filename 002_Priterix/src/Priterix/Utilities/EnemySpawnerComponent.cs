/*
 * Spawns pooled enemies in batches at spawn points, refills when few are alive, and hands over to
 * follow-up spawners once the quota is used up. The handler methods keep a list of live EnemyBase
 * scripts. The list is created once, cleared on acquire, and unsubscribed on release. The first
 * update starts spawning. Each enemy death unhooks that enemy, may trigger the next batch, and may
 * end the spawner. A total count of -1 means no limit.
 */
namespace Priterix.Utilities {
    using System.Collections.Generic;
    using UnityEngine;
    using Valrarel.Handle;
    using Valrarel.Spawn;
    using Valrarel.Events;
    using Priterix.Enemy;
    using Priterix.LevelGeneration;

    public class EnemySpawnerComponent : MonoBehaviour {

        /// <summary>
        /// Handle the enemies are acquired from; each instance must carry an EnemyBase component.
        /// </summary>
        [SerializeField] private PrefabHandle m_spawningObject;
        [SerializeField] private int m_totalCount;
        private int m_spawnedTotalCount;
        /// <summary>
        /// Created only in Pool_OnCreated_EventHandler, so that handler must run before any other
        /// handler or spawn call.
        /// </summary>
        private List<EnemyBase> m_spawnedEnemies;
        /// <summary>
        /// A batch is spawned while the live count is at most this value: with 0, the next batch
        /// waits until every enemy is dead.
        /// </summary>
        [SerializeField] private int m_lessThanToSpawn;
        [SerializeField] private int m_numberToSpawn;
        [SerializeField] private bool m_manualSpawn;
        [SerializeField] private SpawnpointsManagerComponent m_spawnpointsManager;

        [SerializeField] private SpawnerComponent[] OnEndSpawners;
        [ValrarelEvent(typeof(EnemySpawnerComponent), "sender")]
        [SerializeField] private ValrarelEvent m_onSpawn;


        public void Pool_OnCreated_EventHandler(object sender, object parameter) {
            m_spawnedEnemies = new List<EnemyBase>();
        }

        public void Pool_OnAcquired_EventHandler(object sender, object parameter) {
            m_spawnedTotalCount = 0;
            m_spawnedEnemies.Clear();
        }

        public void Pool_OnFirstUpdate_EventHandler(object sender, object parameter) {
            CheckToSpawn();
        }

        /// <summary>
        /// Spawns only while the quota is open (or unlimited with -1) and the live list is small
        /// enough.
        /// </summary>
        private void CheckToSpawn() {
            if (m_spawnedTotalCount < m_totalCount || m_totalCount == -1) {
                if (m_spawnedEnemies.Count <= m_lessThanToSpawn) {
                    Spawn();
                }
            }
        }

        private void Spawn() {
            // Clamps the batch to what is left of the quota. With total 10, 8 already spawned and
            // batch 3, it yields 2. With -1 the subtraction would be negative, so the next line
            // replaces it.
            var number_to_spawn = Mathf.Min(m_numberToSpawn, m_totalCount - m_spawnedTotalCount);
            if (m_totalCount == -1) {
                number_to_spawn = m_numberToSpawn;
            }
            var positions = m_spawnpointsManager.GetSpawnPositions(number_to_spawn);

            // All enemies of the batch are parented to the tile container found at the first spawn
            // position, even if later positions lie elsewhere.
            var parent = Matrix.sSinglton.FindTileContainerByPosition(positions[0]).transform;

            for (int i = 0; i < number_to_spawn; ++i) {
                var new_object = m_spawningObject.AcquireInstance();
                new_object.transform.position = positions[i];
                new_object.transform.SetParent(parent);
                var enemy_script = new_object.GetComponent<EnemyBase>();
                enemy_script.pIsSpawned = true;
                enemy_script.OnEnteredDieState += OnEnemyDead_EventHandler;
                m_spawnedEnemies.Add(enemy_script);
            }
            m_spawnedTotalCount += number_to_spawn;

            // Fires once per batch, not once per enemy, with the spawner as the parameter.
            m_onSpawn.InvokeEvent(this, this);
        }

        private void OnEnemyDead_EventHandler(EnemyBase enemy) {
            enemy.OnEnteredDieState -= OnEnemyDead_EventHandler;
            enemy.pIsSpawned = false;
            m_spawnedEnemies.Remove(enemy);
            // With m_manualSpawn set, refills happen only through SpawnIfNeeded.
            if (!m_manualSpawn) {
                CheckToSpawn();
            }
            // The refill check runs first, so a new batch keeps the count above zero and prevents
            // an early end. With -1 the spawned total never equals the total, so this branch is
            // never reached.
            if (m_spawnedEnemies.Count == 0 && m_spawnedTotalCount == m_totalCount) {
                SpawnEnded();
            }
        }

        private void SpawnEnded() {
            enabled = false;
            for (int i = 0; i < OnEndSpawners.Length; ++i) {
                OnEndSpawners[i].enabled = true;
            }
        }

        public void Pool_OnReleasing_EventHandler(object sender, object parameter) {

            // Enemies still alive keep their subscription otherwise, and their later deaths would
            // call back into a spawner that has already been returned.
            for (int i = 0; i < m_spawnedEnemies.Count; ++i) {
                m_spawnedEnemies[i].OnEnteredDieState -= OnEnemyDead_EventHandler;
            }
            m_spawnedEnemies.Clear();
        }

        public bool CheckNeedToSpawn() {
            // Same condition as CheckToSpawn, returned without spawning; "not more than" equals
            // the "<=" used there.
            return (m_spawnedTotalCount < m_totalCount || m_totalCount == -1) && !(m_spawnedEnemies.Count > m_lessThanToSpawn);
        }

        public void SpawnIfNeeded() {
            CheckToSpawn();
        }
    }
}
