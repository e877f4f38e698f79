/*
 * Adds the maggot's melee weapon and two prefab handles to EnemyBase. When the maggot dies,
 * PoisonMaggotDieState takes four instances from spawningPrefab and one from spawningHazzard.
 */
using UnityEngine;
using Priterix.Enemy;
using Priterix.Weapon;
using Priterix.Effect;
using Valrarel.Handle;
using Valrarel;

namespace Priterix.Enemy
{
    public class PoisonMaggot : EnemyBase
    {
        [SerializeField]
        public CircleWeaponComponent m_attackMeleeWeapon;

        /// <summary>
        /// This is the offspring prefab; four instances are acquired per death, all placed on the
        /// same spot.
        /// </summary>
        [SerializeField]
        private PrefabHandle m_spawningPrefab;

        [SerializeField]
        private PrefabHandle m_spawningHazzard;

        #region //PROPERTIES
        public CircleWeaponComponent pAttackMeleeWeapon { get { return m_attackMeleeWeapon; } }

        public PrefabHandle spawningPrefab { get { return m_spawningPrefab; } }
        public PrefabHandle spawningHazzard { get { return m_spawningHazzard; } }
        #endregion

        public void OnSpawn_EventHandler(object sender, object parameter)
        {
        }        
    }
}
