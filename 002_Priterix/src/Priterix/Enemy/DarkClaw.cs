/*
 * Enemy type that plays its movement sound when it becomes visible, and a common hit sound plus
 * its own hit sound when damaged, each after the base behaviour has run. It also exposes its melee
 * weapon and the configured range for the wait before attacking, which the waiting state reads
 * when it starts.
 */
using UnityEngine;
using ZenraRen;
using Priterix.Effect;
using Priterix.UI;
using Priterix.Weapon;
using System;

namespace Priterix.Enemy
{
    /// <summary>
    /// A class DarkClaw.　
    /// </summary>
    public class DarkClaw : EnemyBase
    {
        [SerializeField]
        public CircleWeaponComponent m_attackMeleeWeapon;

        public CircleWeaponComponent pAttackMeleeWeapon { get { return m_attackMeleeWeapon; } }

        [SerializeField]
        private Valrarel.RangeValue m_wait_before_attack_time;
        public Valrarel.RangeValue pWaitBeforAttackTime { get { return m_wait_before_attack_time; } }

        protected override void EnemyOnBecameVisible()
        {
            base.EnemyOnBecameVisible();
            pFMODEventHandler.DarkClaw_Move();
        }

        protected override void OnHit(MonoBehaviour damagedComponent, DamageEffect damageEffect, float applyedDamagePoint)
        {
            base.OnHit(damagedComponent, damageEffect, applyedDamagePoint);
            pFMODEventHandler.CommonHit(damageEffect);
            pFMODEventHandler.DarkClaw_Hit();
        }

        void OnAcquired_EventHandler(System.Object sender, System.Object parameter)
        {
            // The stand animation is played directly only when the SkipEmptyAnimationState symbol
            // is set; otherwise nothing happens.
            if (pBehaviourSymbols.CheckSymbol(EnemyBehaviourSymbolEnum.SkipEmptyAnimationState))
            {
                pAnimator.Play(EnemyAnimationStates.sStand);
            }
        }

    }
}
