/*
 * Scorpion enemy that exposes a serialized range for how long it circles the player, and adds
 * sounds to the base lifecycle. Every hit plays the shared hit sound. The stop-move sound plays
 * both on death and on release, so the movement sound ends whichever way the enemy leaves play.
 */
using Valrarel;
using UnityEngine;
using Priterix.Effect;
using Priterix.Enemy;
using Priterix.Weapon;

namespace Priterix.Enemy
{
	public class BabyScorpion : EnemyBase
	{
		/// <summary>
		/// Read by BabyScorpionAroundPlayerState, which draws one random duration from this range
		/// each time circling begins.
		/// </summary>
		[SerializeField] RangeValue move_around_duration_;

		public RangeValue pMoveAroundDuration
		{
			get { return move_around_duration_; }
		}

		#region EnemyBase 구현

		protected override void EnemyOnBecameInvisible()
		{
			base.EnemyOnBecameInvisible();
		}

		#endregion

		protected override void OnHit(MonoBehaviour damagedComponent, DamageEffect damageEffect, float applyedDamagePoint)
		{
			base.OnHit(damagedComponent, damageEffect, applyedDamagePoint);
			pFMODEventHandler.CommonHit(damageEffect);
		}

		protected override void OnDie(MonoBehaviour damaged_component, DamageEffect damage_effect, float applyed_damage_point)
		{
            base.OnDie(damaged_component, damage_effect, applyed_damage_point);
            pFMODEventHandler.FMODEvent_BabyScorpionStopMove();
        }

		protected override void OnReleasing()
		{
			base.OnReleasing();
			pFMODEventHandler.FMODEvent_BabyScorpionStopMove();
		}
	}
}
