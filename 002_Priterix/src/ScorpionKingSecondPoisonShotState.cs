/*
 * Fires the boss's poison shot through the shared shoot-state base. It uses the boss's first
 * poison-orb weapon and restarts the shoot animation after the base setup. On the animation's
 * shoot signal it aims the weapon and fires one projectile that homes on the current target, with
 * damage and push speed taken from the base's stats. Then it empties the boss's orb list.
 */
using UnityEngine;
using Priterix;
using Priterix.Enemy;
using Priterix.Utilities;

public class ScorpionKingSecondPoisonShotState : EnemyAttackShootState
{
    protected override RangeWeaponComponent pRangeWeapon {
        get {
            return (pEnemy as Priterix.Boss.ScorpionKing).pFirstPoisonOrbsRangeWeapon;
        }
    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters) {
        base.BeforeFirstUpdate(event_code, sender, event_parameters);
        pEnemy.pAnimator.Play(Priterix.Enemy.EnemyAnimationStates.ScorpionKing.sPoisonShoot, 0, 0f);
    }

    public override void CheckNotification(System.Object sender, params System.Object[] notification_parameters) {
        Priterix_NotificationsEnum notify = (Priterix_NotificationsEnum)notification_parameters[0];
        switch(notify) {
            case Priterix_NotificationsEnum.ANIMATION_SHOOT:
                pRangeWeapon.SetDirection(pDirection, false);
                pRangeWeapon.Shoot(EffectUtility.CommonEffectAdapter(pEnemy, null, damage_stat_, pDirection, push_speed_stat_.GetValue()), pDirection, 1.0f, false, shootable => {
                    shootable.SetHomingTarget(pTarget);
                });
                // Removing index 0 until the count reaches zero clears the orbs one at a time
                // before RemoveAllOrbs is called.
                while((pEnemy as Priterix.Boss.ScorpionKing).orbs_.Count > 0) {
                    (pEnemy as Priterix.Boss.ScorpionKing).RemoveOrb(0);
                }
                (pEnemy as Priterix.Boss.ScorpionKing).RemoveAllOrbs();
                break;
        }
    }
}
