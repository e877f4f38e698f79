/*
 * Holds poison settings from the editor, defaulting to duration 2 and a newly constructed
 * StatModifier. CreateEffect passes both into a new PoisonEffect.
 */
using Valrarel;
using Valrarel.Data;
using UnityEngine;

namespace Priterix.Effect
{
    [System.Serializable]
    public class PoisonEffectAsset : EffectAssetBase
    {
        [SerializeField]
        private float duration_ = 2f;
        [SerializeField]
        private StatModifier damageModifier_ = new StatModifier();

        public PoisonEffect CreateEffect()
        {
            PoisonEffect poison_effect = new PoisonEffect(this.duration_, this.damageModifier_);
            return poison_effect;
        }

        public override EffectEnum GetEffectType ()
        {
            return EffectEnum.Poison;
        }
    }
}
