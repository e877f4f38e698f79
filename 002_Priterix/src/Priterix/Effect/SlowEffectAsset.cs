/*
 * Holds slow settings from the editor, defaulting to duration 2 and a newly constructed
 * StatModifier. Each CreateEffect call passes both into a new SlowEffect.
 */
using Valrarel;
using Valrarel.Data;
using UnityEngine;

namespace Priterix.Effect
{
    [System.Serializable]
    public class SlowEffectAsset : EffectAssetBase
    {
        [SerializeField]
        private float duration_ = 2f;
        [SerializeField]
        private StatModifier speedModifier_ = new StatModifier();

        public SlowEffect CreateEffect()
        {
            SlowEffect slow_effect = new SlowEffect(this.duration_, this.speedModifier_);
            return slow_effect;
        }

        public override EffectEnum GetEffectType ()
        {
            return EffectEnum.Slow;
        }
    }
}
