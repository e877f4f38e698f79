/*
 * Charger enemy data on top of EnemyBase: an inspector-set melee weapon, attack speed and attack
 * duration range, each exposed read-only. ChargerAttackState reads the weapon and the duration,
 * and hits add only the common FMOD sound.
 */
namespace Priterix.Enemy
{
    using Priterix.Effect;
    using Priterix.Weapon;
    using UnityEngine;

    public class Charger : EnemyBase
    {
        #region Components.

        [SerializeField]
        public CircleWeaponComponent m_attackMeleeWeapon;

        #endregion

        #region Components' public properties.

        public CircleWeaponComponent pAttackMeleeWeapon
        {
            get { return this.m_attackMeleeWeapon; }
        }

        #endregion

        #region Contexts.

        [SerializeField]
        private float m_attackSpeed;

        /// <summary>
        /// This is a range, not a fixed value: ChargerAttackState draws a new random float from it
        /// before each attack's first Update.
        /// </summary>
        [SerializeField]
        private Valrarel.RangeValue m_attackDuration;

        #endregion

        #region Contexts' public properties.

        public float pAttackSpeed
        {
            get { return this.m_attackSpeed; }
        }

        public Valrarel.RangeValue pAttackDuration
        {
            get { return this.m_attackDuration; }
        }

        #endregion

        /// <summary>
        /// Unlike AttackerCrawler, no enemy-specific hit sound follows the common one.
        /// </summary>
        protected override void OnHit(MonoBehaviour damagedComponent, DamageEffect damageEffect, float applyedDamagePoint)
        {
            base.OnHit(damagedComponent, damageEffect, applyedDamagePoint);

            // FMOD. 
            this.pFMODEventHandler.CommonHit(damageEffect);
        }
    }
}
