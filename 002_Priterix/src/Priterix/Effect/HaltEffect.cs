/*
 * Runtime halt effect holding a halt kind, a duration and whether a roll can cancel it.
 * EffectReceiver keeps it for its duration and sends no step updates, because its step time is
 * always -1.
 */
using Valrarel;
using System.Text;

namespace Priterix.Effect
{
    [System.Serializable]
    public class HaltEffect : IValrarelClonable<IEffect>, IRollCanCancelEffect, IEffect
    {
        private float duration_;
        private bool can_roll_cancel_effect_;
        private HaltType type_;

        public HaltEffect(HaltType type, float duration, bool can_roll_cancel_effect)
        {
            duration_ = duration;
            can_roll_cancel_effect_ = can_roll_cancel_effect;
            type_ = type;
        }

        /// <summary>
        /// EffectReceiver reads GetDuration every frame, so changing the duration of an applied
        /// instance moves its expiry. A clone taken on apply does not see changes made to the
        /// original.
        /// </summary>
        public void SetDuration(float duration)
        {
            duration_ = duration;
        }

        /// <summary>
        /// Copies the three fields into a new instance, so a receiver that clones on apply holds
        /// its own halt.
        /// </summary>
        public IEffect Clone()
        {
            return new HaltEffect(this.type_, duration_, can_roll_cancel_effect_);
        }

        public float GetDuration()
        {
            return duration_;
        }

        public bool CanRollCancelEffect()
        {
            return can_roll_cancel_effect_;
        }

        public HaltType GetHaltType()
        {
            return type_;
        }

        public EffectEnum GetEffectType()
        {
            return EffectEnum.Halt;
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
        /// The duration follows d: and the halt type name follows t:; the float is formatted with
        /// the current culture.
        /// </summary>
        public string GetShortDescription()
        {
             StringBuilder sb = new StringBuilder();
            sb.Append("Halt[");
            sb.Append("| d:");
            sb.Append(this.duration_);
            sb.Append("| t:");
            sb.Append(this.type_);
            sb.Append("]");
            return sb.ToString();
        }
    }
}
