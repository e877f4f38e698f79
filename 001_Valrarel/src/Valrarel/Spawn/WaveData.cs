/*
 * Serializable description of one wave: a prewave delay in seconds and the spawn batches, where
 * batch i goes to spawner i.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Valrarel.Spawn
{
    [System.Serializable]
    public class WaveData
    {
        #region Fields
        [SerializeField]
        float prewave_time_;
        [SerializeField]
        List<SpawnBatchData> spawn_batches_;
        #endregion

        #region Constructors
        /// <summary>
        /// Keeps the list reference it is given, so later changes to that list show through
        /// pSpawnBatches.
        /// </summary>
        public WaveData(float prewave_time, List<SpawnBatchData> spawn_batches)
        {
            prewave_time_ = prewave_time;
            spawn_batches_ = spawn_batches;

        }
        #endregion

        #region Properties
        public float pPrewaveTime
        {
            get { return prewave_time_; }
        }
        public List<SpawnBatchData> pSpawnBatches
        {
            get { return spawn_batches_; }
        }
        #endregion
    }

}
