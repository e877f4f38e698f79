/*
 * Holds the ice slipper's tuning as inspector fields and exposes it through read-only properties.
 * IceSlipperSlipState reads the slip weapon and the three slip ranges, sampling each range once
 * per entry. OnHit extends the base hit handling with sound events played through FMOD.
 */
namespace Priterix.Enemy
{
    using UnityEngine;
    using Valrarel;
    using Valrarel.Handle;
    using Valrarel.Utilities;
    using Priterix.Effect;
    using Priterix.Stat;
    using Priterix.Weapon;

    public class IceSlipper : EnemyBase
    {
        [SerializeField]
        private CircleWeaponComponent m_normalAttackMeleeWeapon;
        [SerializeField]
        private CircleWeaponComponent m_slipAttackMeleeWeapon;

        /// <summary>
        /// Speed range; one value is drawn per slip and then scaled by the unnormalized random
        /// direction.
        /// </summary>
        [SerializeField]
        private RangeValue slip_speed_;
        /// <summary>
        /// Range for the time between direction rerolls during a slip.
        /// </summary>
        [SerializeField]
        private RangeValue slip_change_duration;
        /// <summary>
        /// Range for the total length of one slip, after which the slip state pushes its exit
        /// event.
        /// </summary>
        [SerializeField]
        private RangeValue slip_duration_;

        [SerializeField]
        private float attack_speed_;

        public CircleWeaponComponent pNormalAttackMeleeWeapon
        {
            get { return m_normalAttackMeleeWeapon; }
        }
        public CircleWeaponComponent pSlipAttackMeleeWeapon
        {
            get { return m_slipAttackMeleeWeapon; }
        }

        public RangeValue pSlipSpeed
        {
            get { return slip_speed_; }
        }

        public RangeValue pSlipChangeDuration
        {
            get { return slip_change_duration; }
        }

        public RangeValue pSlipDuration
        {
            get { return slip_duration_; }
        }

        public float pAttackSpeed
        {
            get { return attack_speed_; }
        }

        /// <summary>
        /// Runs the base hit handling first, then plays the common hit event for this damage
        /// effect, followed by a second, specific hit event.
        /// </summary>
        protected override void OnHit(MonoBehaviour damagedComponent, DamageEffect damageEffect, float applyedDamagePoint)
        {
            base.OnHit(damagedComponent, damageEffect, applyedDamagePoint);

            pFMODEventHandler.CommonHit(damageEffect);
            pFMODEventHandler.DarkClaw_Hit();
        }
    }
}
