/*
 * Bat enemy that holds serialized attack settings for its states to read: the melee weapon, attack
 * length, end-of-attack deceleration and circling duration range. It starts the flying sound when
 * it becomes visible and stops it when it becomes invisible.
 */
using UnityEngine;
using Priterix;
using Priterix.Enemy;
using Priterix.Weapon;
using Priterix.Stat;
using Valrarel;
using Valrarel.Data;

namespace Priterix.Enemy
{
	public class Bat : EnemyBase
	{
		[SerializeField] public CircleWeaponComponent m_attackMeleeWeapon;

		/// <summary>
		/// Seconds after entering BatAttackState before it pushes NotifyBatAttackDone.
		/// </summary>
		[SerializeField] float attack_duration_;
		/// <summary>
		/// Speed lost per second in BatAttackEndState; it decides how long the bat glides after
		/// striking.
		/// </summary>
		[SerializeField] float attack_end_stop_acceleration_;

		[SerializeField] RangeValue move_around_duration_;

		public CircleWeaponComponent pAttackMeleeWeapon
		{
			get { return m_attackMeleeWeapon; }
		}

		public float pAttackDuration
		{
			get { return attack_duration_; }
		}

		public float pAttackEndStopAcceleration
		{
			get { return attack_end_stop_acceleration_; }
        }

		public RangeValue pMoveAroundDuration
		{
			get { return move_around_duration_; }
        }

		public IStat pMoveAroundSpeed
		{
			get { return move_around_speed_; }
        }

		private IStat move_around_speed_;

		#region EnemyBase 구현

		protected override void InitializeComponentsEverytime()
		{
			base.InitializeComponentsEverytime();

			// Runs on every component initialization, so pMoveAroundSpeed stays null until then
			// and afterwards exposes the stat found for StatEnum.MoveSpeed.
			move_around_speed_ = pStatsComponent.FindStat(StatEnum.MoveSpeed);
		}

		protected override void EnemyOnBecameVisible()
		{
			base.EnemyOnBecameVisible();
			pFMODEventHandler.FMODEvent_Bat_Fly_Start();
		}

		protected override void EnemyOnBecameInvisible()
		{
			base.EnemyOnBecameInvisible();
			pFMODEventHandler.FMODEvent_Bat_Fly_Stop();
		}

		#endregion
	}
}
