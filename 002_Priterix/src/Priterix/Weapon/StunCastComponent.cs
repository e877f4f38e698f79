/*
 * A stun pet's cast: on Activate, every enemy in the circle around the weapon that the filter
 * accepts receives the weapon's effect package with a halt of the given duration and no damage or
 * push (CombatPetStunAttack activates it on the attack animation's frame). The damage owner is the
 * IDamageOwner the weapon is mounted on (e.g. the CombatPet).
 */
using System;
using UnityEngine;
using Valrarel.Data;
using Priterix.Effect;
using Priterix.Enemy;
using Priterix.Utilities;

namespace Priterix.Weapon
{
	public class StunCastComponent : MeleeWeaponComponentBase
	{
		#region Fields

		[SerializeField]
		private float cast_radius_;

		private IDamageOwner owner_;

		private readonly Collider2D[] colliders_ = new Collider2D[20];

		#endregion

		#region Methods

		/// <summary>
		/// Halts for halt_duration the enemies in range that filter accepts (all of them when filter is
		/// null); on_damage_done is called for each one the effect reaches.
		/// </summary>
		public void Activate(float halt_duration, DamageDoneDelegate on_damage_done, Func<EnemyBase, bool> filter)
		{
			if (owner_ == null)
			{
				owner_ = GetComponentInParent<IDamageOwner>();
			}

			int collider_count = Physics2D.OverlapCircleNonAlloc(pTransform.position, cast_radius_, colliders_, pSensibleLayerMasks);

			Predicate<Collider2D> is_target = delegate(Collider2D collider)
			{
				EnemyBase enemy = collider.GetComponentInParent<EnemyBase>();
				return enemy != null && (filter == null || filter(enemy));
			};

			invincible_colliders_.Clear();
			invincible_colliders_time_.Clear();

			PriterixUtility.WeaponDamage(ref invincible_colliders_, ref invincible_colliders_time_, colliders_, collider_count, is_target, pEffectPackage,
				EffectUtility.CommonEffectAdapter(owner_, on_damage_done, new ConstStat(0), Vector2.zero, 0, new ConstStat(halt_duration)));
		}

		#endregion
	}
}
