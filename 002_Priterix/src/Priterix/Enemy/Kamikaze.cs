/*
 * Kamikaze enemy that exposes its circular melee weapon and starts its sleep sound whenever it
 * becomes visible.
 */
using UnityEngine;
using Priterix;
using Priterix.Weapon;
using Priterix.Utilities;
using Priterix.Stat;
using Priterix.Effect;
using Priterix.CameraManager;

namespace Priterix.Enemy
{
	public class Kamikaze : EnemyBase
	{
		public CircleWeaponComponent pAttackMeleeWeapon{ get { return this.m_attackMeleeWeapon; } }

		[SerializeField] public CircleWeaponComponent m_attackMeleeWeapon;

		#region Events
		protected override void EnemyOnBecameVisible()
		{
			base.EnemyOnBecameVisible();

			// Runs after the base visibility handling has finished.
			this.pFMODEventHandler.FMODEvent_Kamikaze_Sleep();
		}
		#endregion
	}
}
