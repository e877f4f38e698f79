/*
 * Holds the ice absorber's own data beyond the shared enemy base: its shield, which it refills
 * by absorbing in shrinking steps (the absorbing state reads and stores the next step), and
 * whether it has shouted yet on seeing the player. Both are reset each time the enemy is spawned.
 */
using UnityEngine;

namespace Priterix.Enemy
{
	public class IceAbsorber : EnemyBase
	{
		#region Fields

		public ShieldComponent shieldComponent;

		[SerializeField]
		private float shield_delay_between_damages_;

		[SerializeField]
		private float initial_shield_amont_ = 1.0f;

		private float next_shield_amont_;

		private bool is_first_time_;

		#endregion

		#region Methods

		public float GetNextShieldAmont()
		{
			return next_shield_amont_;
		}

		public void SetNextShieldAmont(float amont)
		{
			next_shield_amont_ = Mathf.Max(0.0f, amont);
		}

		public bool GetIsFirstTime()
		{
			return is_first_time_;
		}

		public void SetIsFirstTime(bool value)
		{
			is_first_time_ = value;
		}

		protected override void AcquireComponentsOnce()
		{
			base.AcquireComponentsOnce();

			if (shieldComponent == null)
			{
				shieldComponent = GetComponent<ShieldComponent>();
			}
			shieldComponent.InitializeOnCreated(this, shield_delay_between_damages_, pMainEffectReceiver, pHFSM);
		}

		protected override void InitializeComponentsEverytime()
		{
			base.InitializeComponentsEverytime();

			next_shield_amont_ = initial_shield_amont_;
			is_first_time_ = true;
		}

		#endregion
	}
}
