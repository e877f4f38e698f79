/*
 * Passive relic that puts one Multiplying modifier, built from the serialized multiplier, on a
 * shared enemy health stat asset when achieved, and takes it off in Nullify.
 */
using Valrarel.Data;
using UnityEngine;

namespace Priterix.DivineRelic
{
    public class EnemiesHealthDownDivineRelic : PassiveDivineRelicBase
    {
        [SerializeField]
        private StatAssetBase enemies_health_factor_stat_;

        [SerializeField]
        private float enemies_health_multiplier_;

        private StatModifier modifier_;

        private void Awake()
        {
            // Created once so the exact instance added is the one removed.
            modifier_ = new StatModifier(gameObject, StatModifierType.Multiplying, enemies_health_multiplier_);
        }

        public override void Nullify()
        {
            enemies_health_factor_stat_.pModification.RemoveModifier(modifier_);
        }

        protected override void OnAchieved()
        {
            enemies_health_factor_stat_.pModification.AddModifier(modifier_);
        }
    }
}
