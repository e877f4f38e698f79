/*
 * Holds stat-modifier settings from the editor. CreateEffect gives each new StatModifierEffect the
 * result of calling Clone on the stored modifier, rather than the stored modifier itself.
 */
using Priterix.Stat;
using Valrarel;
using Valrarel.Data;
using System;
using UnityEngine;

namespace Priterix.Effect
{
	[Serializable]
	public class StatModifierEffectAsset : EffectAssetBase
	{
		[SerializeField]
		private float m_duration;
		[SerializeField]
		private StatModifier stat_modifier_;
		[SerializeField]
		private StatEnum stat_enum_;

		public StatModifierEffect CreateEffect()
		{
			StatModifierEffect stat_modifier_effect = new StatModifierEffect (this.m_duration, this.stat_modifier_.Clone (), this.stat_enum_);

			return stat_modifier_effect;
		}
		
		public override EffectEnum GetEffectType()
		{
			return EffectEnum.ModifyStat;
		}
	}
}
