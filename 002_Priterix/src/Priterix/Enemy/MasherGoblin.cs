/*
 * Masher goblin enemy that exposes its circular melee weapon and layers hit sounds on top of the
 * shared enemy hit handling.
 */
using UnityEngine;
using Priterix.Weapon;
using Priterix.Utilities;
using Priterix.Stat;
using Priterix.Effect;

namespace Priterix.Enemy
{
	public class MasherGoblin : EnemyBase
	{
		public CircleWeaponComponent pAttackMeleeWeapon{ get { return this.m_attackMeleeWeapon; } }

		[SerializeField] public CircleWeaponComponent m_attackMeleeWeapon;

		#region Events
		#region Stat events
		protected override void OnHit( MonoBehaviour damagedComponent, DamageEffect damageEffect, float applyedDamagePoint )
		{
			base.OnHit( damagedComponent, damageEffect, applyedDamagePoint );

			// The shared hit sound plays first, then the goblin-specific one. Both are driven by
			// the same damage effect and run after the base hit logic.
			this.pFMODEventHandler.CommonHit( damageEffect );
			this.pFMODEventHandler.MasherGoblin_Hit( damageEffect );
		}
		#endregion
		#endregion
	}
}
