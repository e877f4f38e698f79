/*
 * Queen spider enemy that gives the shooting state its range weapon. After base hit handling, it
 * passes each hit's damage effect to the event handler's CommonHit.
 */
using UnityEngine;
using Priterix.Effect;
using Priterix.Weapon;

namespace Priterix.Enemy
{
	public class QueenSpider:EnemyBase
	{
		[SerializeField]
		public RangeWeaponComponent m_attackRangeWeapon;


		public RangeWeaponComponent pAttackRangeWeapon {
			get {return this.m_attackRangeWeapon;}
		}

		
		protected override void OnHit (UnityEngine.MonoBehaviour damagedComponent, DamageEffect damageEffect, float applyedDamagePoint)
		{
			base.OnHit (damagedComponent, damageEffect, applyedDamagePoint);
			pFMODEventHandler.CommonHit (damageEffect);
		}
	
	}
}
