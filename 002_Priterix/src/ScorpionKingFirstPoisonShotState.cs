/*
 * Fires the boss's first poison shot. Every pRangeWeapon use in this class goes to the
 * ScorpionKing's first-orbs weapon. The poison-shoot animation restarts from its first frame on
 * first update. On ANIMATION_SHOOT it aims along pDirection and shoots with damage and push speed
 * taken from the attack stats, making the shot home on pTarget. It then calls RemoveOrb with 1 and
 * with 2.
 */
using UnityEngine;
using Priterix.Boss;
using Priterix.Enemy;
using Priterix.MaterialsAndShaders;
using Priterix.Utilities;
using Priterix.Effect;
using Priterix.VFX;

public class ScorpionKingFirstPoisonShotState : EnemyAttackShootState
{
	protected override Priterix.RangeWeaponComponent pRangeWeapon 
	{ 
		get
		{
			return (pEnemy as ScorpionKing).pFirstPoisonOrbsRangeWeapon;
		}
	}

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {
        base.BeforeFirstUpdate(event_code, sender, event_parameters);
        pEnemy.pAnimator.Play(Priterix.Enemy.EnemyAnimationStates.ScorpionKing.sPoisonShoot, 0, 0f);

        Debug.Log(this + "Befor first update Orb Count : " + (pEnemy as ScorpionKing).orbs_.Count);
    }

    public override void CheckNotification(object sender, params object[] notification_parameters)
    {
        Priterix_NotificationsEnum notification = (Priterix_NotificationsEnum)(int)notification_parameters[0];

        if(notification == Priterix_NotificationsEnum.ANIMATION_SHOOT)
        {
            // The weapon is given pDirection before Shoot, and the same direction is passed to
            // Shoot.
            pRangeWeapon.SetDirection(pDirection);

            // The lambda is applied to each shootable the weapon produces and sets pTarget as its
            // homing target.
            pRangeWeapon.Shoot(
            EffectUtility.CommonEffectAdapter(pEnemy, null, damage_stat_, pDirection, push_speed_stat_.GetValue()),
            pDirection, 1, false, (shootable) => shootable.SetHomingTarget(pTarget));

            (pEnemy as ScorpionKing).RemoveOrb(1);
            (pEnemy as ScorpionKing).RemoveOrb(2);

            Debug.Log(this + "After shoot Orb Count : " + (pEnemy as ScorpionKing).orbs_.Count);
        }
    }
}
