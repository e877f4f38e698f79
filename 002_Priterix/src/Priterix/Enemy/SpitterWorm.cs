/*
 * Enemy type that adds only a range weapon component, assigned in the inspector and exposed
 * read-only through pAttackRangeWeapon.
 */
using UnityEngine;


namespace Priterix.Enemy
{
    public class SpitterWorm : EnemyBase
    {
        public RangeWeaponComponent pAttackRangeWeapon
        {
            get
            {
                return m_attackRangeWeapon;
            }
        }

        [SerializeField] private RangeWeaponComponent m_attackRangeWeapon = null;
    }

}
