/*
 * Stores the symbol, the check flag, the add mode and a duration defaulting to 2 from the editor.
 * Each CreateEffect call copies all four into a new StatusEffect.
 */
using Valrarel;
using Valrarel.Data;
using UnityEngine;
using System;

namespace Priterix.Effect
{
	[Serializable]
	public class StatusEffectAsset : EffectAssetBase
	{
        [SerializeField]
        private StatusEffectSymbolEnum symbolEnum_;
		[SerializeField]
		private bool checkSymbol_;
		[SerializeField]
		private StatusEffectAddMode addMode_;
		[SerializeField]
		private float duration_ = 2f;

		public StatusEffect CreateEffect()
		{
            StatusEffect status_effect = new StatusEffect(this.duration_, this.symbolEnum_, this.checkSymbol_, addMode_);
            return status_effect;
		}

		public override EffectEnum GetEffectType ()
		{
			return EffectEnum.Status;
		}
	}
}
