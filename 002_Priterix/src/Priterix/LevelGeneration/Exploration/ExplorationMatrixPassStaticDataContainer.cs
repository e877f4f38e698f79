/*
 * Scene component that holds the designer-set interval between exploration discovery ticks and
 * publishes itself through a static instance in Awake.
 */
using UnityEngine;
using Valrarel;

namespace Priterix.LevelGeneration.Exploration
{
    public class ExplorationMatrixPassStaticDataContainer : MonoBehaviour
    {
        public static ExplorationMatrixPassStaticDataContainer sSingleton { get; private set; }

        [SerializeField]
        float discovery_update_delay_;
        public float pDiscoveryUpdateDelay { get { return discovery_update_delay_; } }

        private void Awake()
        {
            sSingleton = this;
        }
    }
}
