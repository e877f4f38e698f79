/*
 * Adds one inspector-assigned circle melee weapon to the companion base and exposes it through a
 * read-only property.
 */
using Priterix.Weapon;
using UnityEngine;

namespace Priterix.Companion.AttackerCompanion
{
    public class AttackerCompanion : CompanionBase
    {
        #region Inspector

        [SerializeField]
        private CircleWeaponComponent m_attackMeleeWeapon;

        public CircleWeaponComponent pAttackMeleeWeapon
        {
            get { return m_attackMeleeWeapon; }
        }
        #endregion
    }

}
