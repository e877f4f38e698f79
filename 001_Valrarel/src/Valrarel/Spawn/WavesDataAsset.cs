/*
 * ScriptableObject that holds the ordered waves read by WaveBasedSpawnManagerComponent through
 * pWaves.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Valrarel.Spawn
{

    public class WavesDataAsset : ScriptableObject
    {
        #region Fields
        [SerializeField]
        List<WaveData> waves_;
        #endregion

        #region Properties
        public List<WaveData> pWaves
        {
            get { return waves_; }
        }
        #endregion

        #region Methods
        public void InitializeData(List<WaveData> waves)
        {
            waves_ = waves;
        }
        /// <summary>
        /// Builds an in-memory instance with CreateInstance and fills it, so waves can be put
        /// together at runtime.
        /// </summary>
        static public WavesDataAsset CreateData(List<WaveData> waves)
        {
            WavesDataAsset data = CreateInstance<WavesDataAsset>();

            data.InitializeData(waves);

            return data;
        }
        #endregion
    }
}
