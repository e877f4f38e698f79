/*
 * Cousin player type exposing two serialized circle weapons. The primary melee combo states drive
 * the primary one through pPrimaryAttackMeleeWeapon.
 */
using UnityEngine;
using Priterix.Enemy;
using Priterix;
using Priterix.Weapon;

namespace Priterix.Player
{
	public class Cousin : PlayerBase 
	{
		[SerializeField]
		public CircleWeaponComponent m_primaryAttackMeleeWeapon;
		[SerializeField]
		public CircleWeaponComponent m_secondaryAttackMeleeWeapon;

		public CircleWeaponComponent pPrimaryAttackMeleeWeapon 
        {
			get { return m_primaryAttackMeleeWeapon; }
		}

		public CircleWeaponComponent pSecondaryAttackMeleeWeapon
        {
			get { return m_secondaryAttackMeleeWeapon; }
		}
	}
}
