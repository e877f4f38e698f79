/*
 * Keeps the shield, roll and pushback settings from the editor. Direction and speed depend on the
 * hit, so CreateEffect takes them per call and builds a new PushEffect.
 */
using UnityEngine;
using System;
using Valrarel.Data;

namespace Priterix.Effect
{
	[Serializable]
	public class PushEffectAsset : EffectAssetBase
	{
		[SerializeField]
		private bool can_shield_cancel_effect_;
		[SerializeField]
		private bool can_roll_cancel_effect_;
		[SerializeField]
		private int pushback_power_;

        public PushEffect CreateEffect (Vector2 direction, float speed)
        {
            PushEffect push_effect = new PushEffect(speed, direction, this.can_shield_cancel_effect_, this.can_roll_cancel_effect_, this.pushback_power_);

            return push_effect;
        }

        public override EffectEnum GetEffectType()
		{
			return EffectEnum.Push;
		}
	}
}
