/*
 * Skeleton enemy component: an EnemyBase that exposes a melee weapon and two RangeValue timings to
 * its states. Otherwise it keeps EnemyBase behaviour, since its overrides only call base.
 */
using UnityEngine;

using Valrarel;
using ZenraRen;
using Valrarel.Data;
using Priterix.Enemy;
using Priterix.Weapon;
using Priterix.Effect;

namespace Priterix.Enemy {
	public class Skeleton : EnemyBase {
        /// <summary>
        /// This is separate from SkeletonHFSM.Attack_pMeleeWeapon, which is the weapon the Attack
        /// state receives.
        /// </summary>
        [SerializeField]
        public CircleWeaponComponent m_attackMeleeWeapon;

		[SerializeField]
		RangeValue m_coolDown;

		/// <summary>
		/// SkeletonWaitBeforAttackState reads this and draws a random wait from it on each visit.
		/// </summary>
		[SerializeField]
		RangeValue m_waitBeforeAttack;

        public CircleWeaponComponent pAttackMeleeWeapon {
			get {
				return m_attackMeleeWeapon;
			}
		}

		public RangeValue pCoolDown {
			get {
				return m_coolDown;
			}
		}

		public RangeValue pWaitBeforeAttack {
			get {
				return m_waitBeforeAttack;
			}
		}

		protected override void EnemyOnBecameVisible() {
			base.EnemyOnBecameVisible();
		}
		protected override void EnemyOnBecameInvisible() {
			base.EnemyOnBecameInvisible();
		}

		protected override void OnHit (UnityEngine.MonoBehaviour damagedComponent, DamageEffect damageEffect, float applyedDamagePoint)
		{
			base.OnHit (damagedComponent, damageEffect, applyedDamagePoint);
		}

	}
}
