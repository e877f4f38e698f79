/*
 * Runtime status effect holding a duration, a status symbol, an add mode, and a flag for checking
 * the symbol. StatusEffectHandlerComponent reads these fields. The add mode decides whether a
 * repeat of a symbol is recorded, and the flag lets an update remove the effect once its symbol is
 * gone. With step time -1, the receiver times it by duration alone.
 */
using Valrarel;
using System.Text;

namespace Priterix.Effect
{
    [System.Serializable]
    public class StatusEffect : IValrarelClonable<IEffect>, IEffect
    {
        private float duration_;
        private bool checkForSymbol_;
        private StatusEffectAddMode addMode_;
        private StatusEffectSymbolEnum statusEffectEnum_;

        public StatusEffect(float duration, StatusEffectSymbolEnum statusEffectEnum, bool checkForSymbol, StatusEffectAddMode addMode)
        {
            duration_ = duration;
            statusEffectEnum_ = statusEffectEnum;
            checkForSymbol_ = checkForSymbol;
            addMode_ = addMode;
        }

        /// <summary>
        /// EffectReceiver reads GetDuration each frame, so a new duration on an applied instance
        /// moves its expiry.
        /// </summary>
        public void SetDuration(float duration)
        {
            duration_ = duration;
        }

        public IEffect Clone()
        {
            return new StatusEffect(duration_, statusEffectEnum_, checkForSymbol_, addMode_);
        }

        public float GetDuration()
        {
            return duration_;
        }

        public StatusEffectSymbolEnum GetSymbol()
        {
            return statusEffectEnum_;
        }
		
		public bool GetCheckForSymbol()
		{
			return checkForSymbol_;
		}
		
		public StatusEffectAddMode GetAddMode()
		{
			return addMode_;
		}

        public EffectEnum GetEffectType()
        {
            return EffectEnum.Status;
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
        /// The duration follows d: and the symbol name follows s:.
        /// </summary>
        public string GetShortDescription()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("StatusEffect[");
            sb.Append("d:");
            sb.Append(this.duration_);
            sb.Append("s:");
            sb.Append(this.statusEffectEnum_);
            sb.Append("]");
            return sb.ToString();
        }
    }
}
