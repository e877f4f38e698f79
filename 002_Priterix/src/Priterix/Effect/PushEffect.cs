/*
 * Runtime push effect holding speed, direction, pushback power, and flags for whether a shield or
 * a roll can cancel it. Its duration is always 0, so EffectReceiver never stores it and each
 * handler gets start and end together in one call.
 */
using Valrarel;
using Valrarel.Data;
using System;
using UnityEngine;

namespace Priterix.Effect
{
    [Serializable]
    public class PushEffect : IValrarelClonable<IEffect>, IRollCanCancelEffect, IShieldCanCancelEffect, IEffect
    {
        [SerializeField]
        private int pushback_power_;
        [SerializeField]
        private float speed_;
        [SerializeField]
        private bool can_shield_cancel_effect_;
        [SerializeField]
        private bool can_roll_cancel_effect_;
        [SerializeField]
        private Vector2 direction_ = Vector2.zero;

        /// <summary>
        /// A true is_shield_ignorable makes CanShieldCancelEffect return true, and
        /// is_roll_ignorable does the same for CanRollCancelEffect.
        /// </summary>
        public PushEffect(float speed, Vector2 direction, bool is_shield_ignorable, bool is_roll_ignorable, int pushback_power)
        {
            this.speed_ = speed;
            this.direction_ = direction;
            this.can_shield_cancel_effect_ = is_shield_ignorable;
            this.can_roll_cancel_effect_ = is_roll_ignorable;
            this.pushback_power_ = pushback_power;
        }

        public EffectEnum GetEffectType()
        {
            return EffectEnum.Push;
        }

        public float GetDuration()
        {
            return 0;
        }

        public float GetStepTime()
        {
            return -1f;
        }

        /// <summary>
        /// The stored int power is returned widened to float.
        /// </summary>
        public float GetPushbackPower ()
        {
            return pushback_power_;
        }

        public float GetSpeed()
        {
            return speed_;
        }

        public Vector2 GetDirection()
        {
            return this.direction_;
        }

        public bool CanShieldCancelEffect()
        {
            return this.can_shield_cancel_effect_;
        }

        public bool CanRollCancelEffect()
        {
            return this.can_roll_cancel_effect_;
        }

        /// <summary>
        /// EffectReceiver clones only timed effects. With duration 0, a push reaches the handlers
        /// as the original instance even when cloning is requested.
        /// </summary>
        public IEffect Clone()
        {
            PushEffect push_effect = new PushEffect(speed_, direction_, this.can_shield_cancel_effect_, this.can_roll_cancel_effect_, this.pushback_power_);

            return push_effect;
        }

        public object ObjectClone()
        {
            return this.Clone();
        }

        /// <summary>
        /// Returns a fixed label that includes none of the push values.
        /// </summary>
        public string GetShortDescription()
        {
            return "Push";
        }
    }
}
