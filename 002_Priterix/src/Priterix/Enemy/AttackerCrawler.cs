/*
 * Crawler enemy data on top of EnemyBase: an inspector-set melee weapon and crawl range exposed
 * through read-only properties, plus hit handling that adds two FMOD sounds after the base
 * reaction.
 */
namespace Priterix.Enemy
{
    using Priterix.Effect;
    using Priterix.Weapon;
    using UnityEngine;

    public class AttackerCrawler : EnemyBase
    {
        #region Components.

        /// <summary>
        /// This field is both public and serialized, and pAttackMeleeWeapon returns this same
        /// field.
        /// </summary>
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
        private Valrarel.RangeValue crawl_range_;

        #endregion

        #region Contexts' public properties.

        public Valrarel.RangeValue pCrawlRange
        {
            get { return this.crawl_range_; }
        }

        #endregion

        protected override void OnHit(MonoBehaviour damagedComponent, DamageEffect damageEffect, float applyedDamagePoint)
        {
            base.OnHit(damagedComponent, damageEffect, applyedDamagePoint);

            // FMOD.            
            pFMODEventHandler.CommonHit(damageEffect);
            // Plays the crawler's own hit event after the shared one that is driven by the damage
            // effect.
            pFMODEventHandler.Crawler_Hit();
        }
    }
}
