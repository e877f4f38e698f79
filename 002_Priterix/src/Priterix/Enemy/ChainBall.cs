/*
 * Spiked-ball enemy component. Each time its components are initialized, it arms both circle
 * weapons with an effect built from its own stats. It also plays FMOD cues when it becomes
 * visible, becomes invisible and is hit. ChainBallMainBehavior finds this component on the same
 * object to reach its health component.
 */
using UnityEngine;


namespace Priterix.Enemy
{
    public class ChainBall : Priterix.Enemy.EnemyBase
    {
        #region Fields

        [SerializeField]
        private Transform m_weaponPivot = null;
        [SerializeField]
        private Priterix.Weapon.CircleWeaponComponent m_attackMeleeWeapon = null;
        [SerializeField]
        private Priterix.Weapon.CircleWeaponComponent m_bodyMeleeWeapon = null;

        #endregion

        #region Methods

        #region Properties

        /// <summary>
        /// Read-only access to the weapons assigned in the inspector. They are armed in
        /// InitializeComponentsEverytime.
        /// </summary>
        public Priterix.Weapon.CircleWeaponComponent pAttackMeleeWeapon
        {
            get { return m_attackMeleeWeapon; }
        }


        public Priterix.Weapon.CircleWeaponComponent pBodyMeleeWeapon
        {
            get { return m_bodyMeleeWeapon; }
        }


        #endregion

        #region Public functions

        #endregion

        #region Private functions

        #endregion

        #region Event functions

        /// <summary>
        /// The base setup runs first, and then the stats are read from pStatsComponent. Both
        /// weapons receive an effect built from the Damage stat and the PrimaryAttackPushSpeed
        /// value, so the attack weapon and the body weapon use identical numbers.
        /// </summary>
        protected override void InitializeComponentsEverytime()
        {
            base.InitializeComponentsEverytime();

            Valrarel.Data.StatComponentEntry attackStat = this.pStatsComponent.FindStat(Priterix.Stat.StatEnum.Damage);
            Valrarel.Data.StatComponentEntry forcedBySupportStat = this.pStatsComponent.FindStat(Priterix.Stat.StatEnum.PrimaryAttackPushSpeed);
            float force = forcedBySupportStat.GetValue();

            // Each weapon gets its own CommonEffectAdapter call with the same arguments.
            m_attackMeleeWeapon.EnableWeapon(
                Priterix.Utilities.EffectUtility.CommonEffectAdapter(
                    this,
                    null,
                    attackStat,
                    Vector2.zero,
                    force,
                    null
                )
            );

            m_bodyMeleeWeapon.EnableWeapon(
                Priterix.Utilities.EffectUtility.CommonEffectAdapter(
                    this,
                    null,
                    attackStat,
                    Vector2.zero,
                    force,
                    null
                )
            );
        }


        protected override void EnemyOnBecameVisible()
        {
            base.EnemyOnBecameVisible();

            // In all three overrides the base handling runs before the sound cue.
            this.pFMODEventHandler.FMODEvent_Chainball_Active();
        }


        protected override void EnemyOnBecameInvisible()
        {
            base.EnemyOnBecameInvisible();

            this.pFMODEventHandler.FMODEvent_Chainball_Deactive();
        }

        protected override void OnHit(UnityEngine.MonoBehaviour damagedComponent, Priterix.Effect.DamageEffect damageEffect, float applyedDamagePoint)
        {
            base.OnHit(damagedComponent, damageEffect, applyedDamagePoint);

            pFMODEventHandler.FMODEvent_Chainball_Hit();
        }

        #endregion
        #endregion
    }
}
