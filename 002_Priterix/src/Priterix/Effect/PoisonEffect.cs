/*
 * Runtime poison effect holding a duration and a damage StatModifier. EffectReceiver keeps it for
 * that duration and sends no step updates, because its step time is always -1.
 */
using Valrarel;
using Valrarel.Data;

using System.Text;

namespace Priterix.Effect
{
    [System.Serializable]
    public class PoisonEffect : IValrarelClonable<IEffect>, IEffect
    {
        private float duration_;
        private StatModifier damageModifier_;

        public PoisonEffect(float duration, StatModifier damageModifier)
        {
            duration_ = duration;
            damageModifier_ = damageModifier;
        }

        /// <summary>
        /// EffectReceiver compares elapsed time with GetDuration every frame, so changing the
        /// duration of an applied instance moves its expiry. A clone taken on apply is not affected
        /// by later changes to the original.
        /// </summary>
        public void SetDuration(float duration)
        {
            duration_ = duration;
        }

        public void SetDamageMultiplier(StatModifier damageModifier)
        {
            damageModifier_ = damageModifier;
        }

        public IEffect Clone()
        {
            return new PoisonEffect(duration_, damageModifier_);
        }

        public float GetDuration()
        {
            return duration_;
        }

        public StatModifier GetDamageMultiplier()
        {
            return damageModifier_;
        }

        public EffectEnum GetEffectType()
        {
            return EffectEnum.Poison;
        }

        public float GetStepTime()
        {
            return -1f;
        }

        public object ObjectClone()
        {
            return this.Clone();
        }
        
        /// <summary>
        /// Only the duration is written, e.g. Poison[d:3] for a duration of 3; the modifier is left
        /// out.
        /// </summary>
        public string GetShortDescription()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("Poison[");
            sb.Append("d:");
            sb.Append(this.duration_);            
            sb.Append("]");
            return sb.ToString();
        }
    }
}
