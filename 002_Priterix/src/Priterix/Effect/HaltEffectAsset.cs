/*
 * Stores the halt kind and roll-cancel flag set in the editor. CreateEffect takes the duration
 * from the caller, so one asset can produce halts of different lengths.
 */
using UnityEngine;
using System;
using Priterix;

namespace Priterix.Effect
{
	[Serializable]
	public class HaltEffectAsset : EffectAssetBase
	{
		[SerializeField]
		private bool can_roll_cancel_effect_;
		[SerializeField]
		private HaltType type_;

		public HaltEffect CreateEffect (float duration)
		{
			HaltEffect halt_effect = new HaltEffect(type_, duration, can_roll_cancel_effect_);

			return halt_effect;
		}

		public override EffectEnum GetEffectType ()
		{
			return EffectEnum.Halt;
		}
	}
}
