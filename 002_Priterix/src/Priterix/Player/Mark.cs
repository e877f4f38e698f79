/*
 * Holds two CircleWeaponComponent references for this PlayerBase subtype, assigned in the Unity
 * inspector, and exposes each through a read-only property for the primary and secondary melee
 * attacks.
 */
using Priterix.Weapon;
using UnityEngine;

namespace Priterix.Player
{
    public class Mark : PlayerBase
    {
        [SerializeField]
        public CircleWeaponComponent m_primaryAttackMeleeWeapon;
        public CircleWeaponComponent pPrimaryAttackMeleeWeapon
        {
            get { return m_primaryAttackMeleeWeapon; }
        }
        [SerializeField]
        public CircleWeaponComponent m_secondaryAttackMeleeWeapon;
        public CircleWeaponComponent pSecondaryAttackMeleeWeapon
        {
            get { return m_secondaryAttackMeleeWeapon; }
        }
    }
}
