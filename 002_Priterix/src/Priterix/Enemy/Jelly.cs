/*
 * Holds the jelly's settings as inspector fields exposed through read-only properties, which the
 * Jelly states read. The settings cover splitting on death, the melee weapon, the minimum-distance
 * range and the jump parameters. It adds no behaviour to EnemyBase.
 */
namespace Priterix.Enemy
{
	using UnityEngine;
    using Valrarel;
    using Valrarel.Handle;
    using Valrarel.Utilities;
	using Priterix.Weapon;

	public class Jelly : EnemyBase
	{
        /// <summary>
        /// Read by JellyDieState on entry; when true, two instances of m_spawningPrefab are
        /// acquired at the jelly's position.
        /// </summary>
        [SerializeField]
        private bool m_shouldSpawn;
        [SerializeField]
        private PrefabHandle m_spawningPrefab;

		[SerializeField]
		public CircleWeaponComponent m_attackMeleeWeapon;

		[SerializeField]
		private RangeValue minimum_distance_range_;
        [SerializeField]
        private JumpData m_jumpData;
        [SerializeField]
        private float jump_distance_;

        //------------------------------------------------------------------------------------------
        // Properties
        //------------------------------------------------------------------------------------------
        public bool shouldSpawn
        {
            get
            {
                return m_shouldSpawn;
            }
        }
        public PrefabHandle spawningPrefab
        {
            get
            {
                return m_spawningPrefab;
            }
        }

        public CircleWeaponComponent pAttackMeleeWeapon
		{
			get
			{
				return m_attackMeleeWeapon;
			}
		}

        public RangeValue pMinimumDistanceRange
        {
            get
            {
                return minimum_distance_range_;
            }
        }
        public JumpData jumpData
        {
            get
            {
                return m_jumpData;
            }
        }
        public float jumpDistance
        {
            get
            {
                return jump_distance_;
            }
        }
	}
}
