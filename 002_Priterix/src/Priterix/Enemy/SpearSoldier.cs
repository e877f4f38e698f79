/*
 * Spear soldier enemy that gives AI states its inspector-assigned melee and range weapons. Each
 * time components are initialized, it links the range weapon's animation events to this enemy's
 * state machine and hides that weapon until an attack state shows it.
 */
using UnityEngine;
using Priterix.Weapon;
using Priterix.Animation;
using Priterix.Effect;

namespace Priterix.Enemy
{
	public class SpearSoldier : EnemyBase {

		[SerializeField]
		private CircleWeaponComponent m_attackMeleeWeapon;

		[SerializeField]
		private RangeWeaponComponent m_attackRangeWeapon;

		public CircleWeaponComponent pAttackMeleeWeapon {
			get {return this.m_attackMeleeWeapon;}
		}

		public RangeWeaponComponent pAttackRangeWeapon {
			get {return this.m_attackRangeWeapon;}
		}

		protected override void InitializeComponentsEverytime ()
		{
			base.InitializeComponentsEverytime ();

			m_attackRangeWeapon.GetComponent<AnimationEventToHFSMComponent> ().Initialize (pHFSM);

			m_attackRangeWeapon.Hide ();
		}



	}
}
