/*
 * Runtime effect that pairs a StatModifier with the stat named by a StatEnum for a set duration.
 * Its step time is -1, so the receiver sends handlers only its start and end. The fields are
 * serialized, and Clone rebuilds the effect from the same duration, modifier and stat.
 */
using Valrarel;
using Valrarel.Data;
using System.Text;
using UnityEngine;
using Priterix.Stat;

namespace Priterix.Effect
{
	[System.Serializable]
	public class StatModifierEffect : IValrarelClonable<IEffect>, IEffect
	{
		[SerializeField]
		private float duration_;
		[SerializeField]
		private StatEnum stat_enum_;
		[SerializeField]
		private StatModifier modifier_;

		public StatModifierEffect(float duration, StatModifier modifier, StatEnum stat_enum)
		{
			this.duration_ = duration;
			this.modifier_ = modifier;
			this.stat_enum_ = stat_enum;
		}

		public StatModifier GetModifier()
		{
			return this.modifier_;
		}

		public StatEnum GetStatEnum()
		{
			return this.stat_enum_;
		}

		/// <summary>
		/// EffectReceiver reads the duration every frame, so changing it on an applied instance
		/// shifts when the effect ends.
		/// </summary>
		public void SetDuration(float duration)
		{
			this.duration_ = duration;
		}

		public EffectEnum GetEffectType()
		{
			return EffectEnum.ModifyStat;
		}

		public float GetDuration()
		{
			return this.duration_;
		}

		public float GetStepTime()
		{
			return -1f;
		}

		public IEffect Clone()
		{
			StatModifierEffect stat_modifier_effect = new StatModifierEffect(this.duration_, this.modifier_, this.stat_enum_);
			return stat_modifier_effect;
		}

		public object ObjectClone()
		{
			return this.Clone();
		}
        
        /// <summary>
        /// Writes the duration after d:, the stat name after s: and the modifier's text after m:,
        /// separated by bars.
        /// </summary>
        public string GetShortDescription()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("Stat[");
            sb.Append("d:");
            sb.Append(this.duration_);
            sb.Append("| s:");
            sb.Append(this.stat_enum_);
            sb.Append("| m:");
            sb.Append(this.modifier_);
            sb.Append("]");
            return sb.ToString();
        }
	}
}
