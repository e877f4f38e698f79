/*
 * Adds mummy-specific data to EnemyBase: the melee weapon and two random ranges, which the mummy's
 * HFSM states read through the p-prefixed properties. The visibility and hit overrides only
 * forward to the base.
 */
using UnityEngine;
using Priterix.Enemy;
using Priterix.Weapon;
using Priterix.Effect;
using Valrarel;


namespace Priterix.Enemy
{
    public class Mummy : EnemyBase
    {
        [SerializeField]
        public CircleWeaponComponent m_attackMeleeWeapon;

        /// <summary>
        /// This range sets the cooldown after an attack and is exposed as pCoolDown.
        /// </summary>
        [SerializeField]
        private RangeValue m_coolDown;

        /// <summary>
        /// MummyWaitBeforAttackState samples this range each time it is entered to set the length
        /// of its pause.
        /// </summary>
        [SerializeField]
        private RangeValue m_waitBeforeAttack;

        #region //PROPERTIES

        public CircleWeaponComponent pAttackMeleeWeapon { get { return m_attackMeleeWeapon; } }

        public RangeValue pCoolDown { get { return m_coolDown; } }
        public RangeValue pWaitBeforeAttack { get { return m_waitBeforeAttack; } }

        #endregion

        #region //UNITY & OVERRIDE

        protected override void EnemyOnBecameVisible()
        {
            base.EnemyOnBecameVisible();
        }

        protected override void EnemyOnBecameInvisible()
        {
            base.EnemyOnBecameInvisible();
        }

        protected override void OnHit(MonoBehaviour damagedComponent, DamageEffect damageEffect, float applyedDamagePoint)
        {
            base.OnHit(damagedComponent, damageEffect, applyedDamagePoint);
        }
        #endregion
    }
}
