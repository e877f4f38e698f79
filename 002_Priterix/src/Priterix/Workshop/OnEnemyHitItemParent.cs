// An equippable item that acts on the enemies its wearer hits: each hit enemy gets the effect's start, a step each frame while it lasts, and its end.
using System.Collections.Generic;
using UnityEngine;
using Priterix.Effect;
using Priterix.Enemy;
using Priterix.Player;

namespace Priterix.Workshop
{
	public abstract class OnEnemyHitItemParent : EquippableItemBase
	{
		#region Fields

		[SerializeField]
		private float effect_duration_;

		private readonly List<EnemyBase> affected_enemies_ = new List<EnemyBase>();

		private readonly List<float> affected_start_times_ = new List<float>();

		#endregion

		#region Methods

		protected abstract void EffectStart(EnemyBase enemy);
		protected abstract void EffectStep(EnemyBase enemy);
		protected abstract void EffectEnd(EnemyBase enemy);

		public override void Equip(PlayerBase player_, int itemLevel_)
		{
			mPlayer = player_;
			mPlayer.AddDamageDoneMethod(OnDamageDone);
		}

		public override void UnEquip()
		{
			mPlayer.RemoveDamageDoneMethod(OnDamageDone);

			for (int i = affected_enemies_.Count - 1; i >= 0; i--)
			{
				EndEffectAt(i);
			}

			Valrarel.Pool.ObjectPool.sSingleton.ReleaseInstance(this.gameObject, false);
		}

		private void OnDamageDone(MonoBehaviour damagedOwnerComponent, DamageEffect damageEffect, float applyedDamagePoint)
		{
			if (damagedOwnerComponent == null)
			{
				return;
			}

			EnemyBase enemy = damagedOwnerComponent.GetComponent<EnemyBase>();
			if (enemy == null || affected_enemies_.Contains(enemy))
			{
				return;
			}

			affected_enemies_.Add(enemy);
			affected_start_times_.Add(Time.pLevel.pTime);
			EffectStart(enemy);
		}

		private void EndEffectAt(int index)
		{
			EnemyBase enemy = affected_enemies_[index];
			affected_enemies_.RemoveAt(index);
			affected_start_times_.RemoveAt(index);
			if (enemy != null)
			{
				EffectEnd(enemy);
			}
		}

		protected virtual void Update()
		{
			for (int i = affected_enemies_.Count - 1; i >= 0; i--)
			{
				EnemyBase enemy = affected_enemies_[i];
				if (enemy == null || !enemy.isActiveAndEnabled || Time.pLevel.pTime - affected_start_times_[i] >= effect_duration_)
				{
					EndEffectAt(i);
				}
				else
				{
					EffectStep(enemy);
				}
			}
		}

		#endregion
	}
}
