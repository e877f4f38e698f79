/*
 * Runtime slow effect holding a duration and a speed StatModifier. The receiver keeps it for that
 * duration and sends no step updates, because its step time is always -1.
 */
using Valrarel;
using Valrarel.Data;

using System.Text;

namespace Priterix.Effect
{
    [System.Serializable]
    public class SlowEffect : IValrarelClonable<IEffect>, IEffect
    {
        private float duration_;
        private StatModifier speedModifier_;

        public SlowEffect(float duration, StatModifier speedModifier)
        {
            duration_ = duration;
            speedModifier_ = speedModifier;
        }

        /// <summary>
        /// EffectReceiver checks GetDuration every frame, so a change to an applied instance moves
        /// its expiry. A clone taken on apply does not see changes to the original.
        /// </summary>
        public void SetDuration(float duration)
        {
            duration_ = duration;
        }

        public void SetSpeedMultiplier(StatModifier speedModifier)
        {
            speedModifier_ = speedModifier;
        }

        public IEffect Clone()
        {
            return new SlowEffect(duration_, speedModifier_);
        }

        public float GetDuration()
        {
            return duration_;
        }

        public StatModifier GetSpeedMultiplier()
        {
            return speedModifier_;
        }

        public EffectEnum GetEffectType()
        {
            return EffectEnum.Slow;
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
        /// Only the duration is written, e.g. Slow[d:3] for a duration of 3.
        /// </summary>
        public string GetShortDescription()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("Slow[");
            sb.Append("d:");
            sb.Append(this.duration_);
            sb.Append("]");
            return sb.ToString();
        }
    }
}
