/*
 * Scene-wide holder of prefab handles set in the Inspector, exposed as read-only properties
 * through a static singleton. Awake stores the instance, so sSingleton is null until some
 * container has woken, and if several exist, the last one to wake wins. Blood drops are the one
 * entry chosen at runtime: GetRandomBloodDrop picks an index from the chance pairs and returns
 * that pair's asset. All other getters hand back the serialized reference unchanged.
 */
using System.Collections.Generic;

using UnityEngine;

using Valrarel;
using Valrarel.Handle;
using Valrarel.Utilities;

using Priterix.VFX.Blood;

namespace Priterix.VFX
{
    /// <summary>
    /// Pairs a blood drop asset with a float chance that GetRandomBloodDrop reads through
    /// RandomUtility.
    /// </summary>
    [System.Serializable]
    public class BloodDropHandleChancePair : Pair<BloodDropHandleAsset, float>
    {

    }

    public class VFXStaticDataContainer : MonoBehaviour
    {
        /// <summary>
        /// Only Awake sets this, and nothing here clears it when the object is destroyed.
        /// </summary>
        public static VFXStaticDataContainer sSingleton { get; private set; }

        [SerializeField]
        private PrefabHandle destructible_particle_prefab_;

        [SerializeField]
        private PrefabHandle destructible_long_throw_effect_;

        [SerializeField]
        private PrefabHandle destructible_short_throw_effect_;

        [SerializeField]
        private PrefabHandle blood_particle_throw_effect_;

        [SerializeField]
        private PrefabHandle blood_particle_prefab_;

        [SerializeField]
        private PrefabHandle blood_particle_spawner_prefab_;

        /// <summary>
        /// Each entry's float is its chance; the helper's name says the chances are independent
        /// rather than normalized weights, and the code passes them to it as they stand.
        /// </summary>
        [PairPropertyDrawer(1, 0.6f)]
        [SerializeField]
        private List<BloodDropHandleChancePair> blood_drops_chances_;

        [SerializeField]
        private PrefabHandle blood_splash_prefab_;

        [SerializeField]
        private PrefabHandle dark_particle_throw_effect_prefab_;

        [SerializeField]
        private PrefabHandle dark_particle_prefab_;

        [SerializeField]
        private PrefabHandle dark_drop_prefab_;

        [SerializeField]
        private PrefabHandle enemy_corpse_upper_part_throw_effect_prefab_;

        [SerializeField]
        private PrefabHandle enemy_corpse_lower_part_throw_effect_prefab_;

        [SerializeField]
        private PrefabHandle enemy_corpse_part_prefab_;

        [SerializeField]
        private PrefabHandle enemy_blinker_prefab_;

        [SerializeField]
        private PrefabHandle player_blinker_prefab_;

        [SerializeField]
        private PrefabHandle destructible_blinker_prefab_;

        [SerializeField]
        private PrefabHandle explosive_blinker_prefab_;

        [SerializeField]
        private PrefabHandle enemy_throwable_corpse_prefab_;

        [SerializeField]
        private PrefabHandle critical_spark_prefab_;

        [SerializeField]
        private PrefabHandle hit_spark_prefab_;

        [SerializeField]
        private PrefabHandle divine_relic_effect_prefab_;

        [SerializeField]
        private PrefabHandle secret_finder_prefab_;

        /// <summary>
        /// Callers reading sSingleton before this runs get null.
        /// </summary>
        private void Awake()
        {
            sSingleton = this;
        }

        public PrefabHandle pDestructibleParticlePrefab { get { return destructible_particle_prefab_; } }

        public PrefabHandle pDestructibleLongThrowEffect { get { return destructible_long_throw_effect_; } }

        public PrefabHandle pDestructibleShortThrowEffect { get { return destructible_short_throw_effect_; } }

        public PrefabHandle pBloodParticleThrowEffect { get { return blood_particle_throw_effect_; } }

        public PrefabHandle pBloodParticlePrefab { get { return blood_particle_prefab_; } }

        public PrefabHandle pBloodParticleSpawnerPrefab { get { return blood_particle_spawner_prefab_; } }

        public PrefabHandle pBloodSplashPrefab { get { return blood_splash_prefab_; } }

        /// <summary>
        /// The helper returns an index into blood_drops_chances_, and pPair1 at that index is
        /// returned as a PrefabHandle, so the list needs at least one entry for any index to be
        /// valid.
        /// </summary>
        public PrefabHandle GetRandomBloodDrop()
        {
            return blood_drops_chances_[RandomUtility.GetRandomIndexByIndipendentChances<BloodDropHandleAsset, BloodDropHandleChancePair>(blood_drops_chances_)].pPair1;
        }

        public PrefabHandle pDarkParticleThrowEffectPrefab { get { return dark_particle_throw_effect_prefab_ ; } }

        public PrefabHandle pDarkParticlePrefab { get { return dark_particle_prefab_; } }

        public PrefabHandle pDarkDropPrefab { get { return dark_drop_prefab_; } }

        public PrefabHandle pEnemyCorpseUpperPartThrowEffectPrefab { get { return enemy_corpse_upper_part_throw_effect_prefab_; } }

        public PrefabHandle pEnemyCorpseLowerPartThrowEffectPrefab { get { return enemy_corpse_lower_part_throw_effect_prefab_; } }

        public PrefabHandle pEnemyCorpsePartPrefab { get { return enemy_corpse_part_prefab_; } }

        public PrefabHandle pEnemyBlinkerPrefab { get { return enemy_blinker_prefab_; } }

        public PrefabHandle pPlayerBlinkerPrefab { get { return player_blinker_prefab_; } }

        public PrefabHandle pDestructibleBlinkerPrefab { get { return destructible_blinker_prefab_; } }

        public PrefabHandle pExplosiveBlinkerPrefab { get { return explosive_blinker_prefab_; } }

        public PrefabHandle pEnemyThrowableCorpsePrefab { get { return enemy_throwable_corpse_prefab_; } }

        public PrefabHandle pCriticalSparkPrefab { get { return critical_spark_prefab_; } }

        public PrefabHandle pHitSparkPrefab { get { return hit_spark_prefab_; } }

        public PrefabHandle pDivineRelicEffectPrefab { get { return divine_relic_effect_prefab_; } }

        public PrefabHandle pSecretFinder { get { return secret_finder_prefab_; } }
    }
}
