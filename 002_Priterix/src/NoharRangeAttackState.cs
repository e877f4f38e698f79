/*
 * Fires single aimed shots from the boss's stun range weapon. The animation's ANIMATION_SHOOT
 * notification sets the timing: each one aims at the selected target, turns the boss to face it
 * and fires once with the inherited damage and push stats.
 */
using UnityEngine;
using Priterix;
using Priterix.Effect;
using Priterix.Enemy;

class NoharRangeAttackState : EnemyAttackShootState
{
    protected override RangeWeaponComponent pRangeWeapon
    {
        get { return (pEnemy as Nohar).pStunRangeWeapon; }
    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {
        base.BeforeFirstUpdate(event_code, sender, event_parameters);

        pEnemy.pAnimator.Play(EnemyAnimationStates.Nohar.sRange, 0, 0f);
    }

    public override void CheckNotification(object sender, params object[] notification_parameters)
    {
        // The first notification parameter carries the notification kind as an int.
        Priterix_NotificationsEnum notificationType = (Priterix_NotificationsEnum)(int)notification_parameters[0];

        if (notificationType == Priterix_NotificationsEnum.ANIMATION_SHOOT)
        {
            SetTarget();
            pRangeWeapon.SetDirection(pDirection);
            pRangeWeapon.Shoot(Priterix.Utilities.EffectUtility.CommonEffectAdapter(pEnemy, null, damage_stat_, pDirection, push_speed_stat_.GetValue(), null), pDirection);
        }
    }

    /// <summary>
    /// Aims from the weapon's first shoot point when it has one, so the shot lines up with where it
    /// spawns, and otherwise from the boss's own position.
    /// </summary>
    private void SetTarget()
    {
        Vector3 target = pEnemy.pEnemySenseComponent.pSelectedTarget.GetHitTransform().position;
        if (pRangeWeapon.GetPoints().Count > 0)
        {
            pDirection = (target - pRangeWeapon.GetPoints()[0].transform.position).normalized;
        }
        else
        {
            pDirection = (target - pEnemy.pTransform.position).normalized;
        }
     
        pEnemy.pFaceDirectionComponent.SetDirection(pDirection);
    }
}
