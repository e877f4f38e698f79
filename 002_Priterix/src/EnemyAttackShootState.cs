/*
 * Base for ranged attack states. When the state starts, it turns the enemy toward its selected
 * target and stores an aim direction. When the animation sends the shoot notification, the
 * subclass's range weapon fires along that direction, with damage and push taken from the enemy's
 * stats. With no selected target, it pushes ANIMATION_END instead of aiming.
 */
using UnityEngine;

using ZenraRen;
using Valrarel.Data;
using Priterix;
using Priterix.Stat;
using Priterix.Effect;
using Priterix.Enemy;
using Priterix.Utilities;

public abstract class EnemyAttackShootState : State {
    protected Transform pTarget;
    protected IStat damage_stat_;
    protected IStat push_speed_stat_;

    public EnemyBase pEnemy { get; private set; }

    protected Vector2 pDirection { get; set; }

    protected abstract RangeWeaponComponent pRangeWeapon { get; }

    protected EnemyAttackShootState()
        : base() {
    }

    public override void InitializeState() {
        base.InitializeState();
        pEnemy = pGameObjectTransform.GetComponent<EnemyBase>();

        damage_stat_ = pEnemy.pStatsComponent.FindStat(StatEnum.Damage);
        push_speed_stat_ = pEnemy.pStatsComponent.FindStat(StatEnum.PrimaryAttackPushSpeed);
    }

    protected override void Enter(int event_code, object sender, params object[] event_parameters) {
    }

    protected override void Exit(int event_code, object sender, params object[] event_parameters) {
    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters) {
        // With no target the state ends at once, and pDirection keeps whatever value it held
        // before.
        if (pEnemy.pEnemySenseComponent.pSelectedTarget == null) {
            PushEvent((int)Priterix_EventsEnum.ANIMATION_END);
            return;
        }

        pTarget = pEnemy.pEnemySenseComponent.pSelectedTarget.GetHitTransform();
        Vector3 targetPosition = pTarget.position;

		if(pRangeWeapon.GetPoints().Count > 0)
		{
            // Aims from the middle fire point, index Count / 2: three points use index 1 and four
            // use index 2; with no points it aims from the enemy's own position.
            pDirection = (Vector2)(targetPosition - (pRangeWeapon.GetPoints()[pRangeWeapon.GetPoints().Count / 2]).transform.position).normalized;
		}
		else
		{
            pDirection = (Vector2)(targetPosition - pEnemy.pTransform.position).normalized;
		}

        pEnemy.pFaceDirectionComponent.SetDirection(pDirection);
    }

    protected override void Update() {
    }

    protected override void LateUpdate() {
    }

    public override void CheckNotification(object sender, params System.Object[] notification_parameters) {
        Priterix_NotificationsEnum notification = (Priterix_NotificationsEnum)notification_parameters[0];
        if (notification == Priterix_NotificationsEnum.ANIMATION_SHOOT) {
            // Uses the direction fixed when the state started; nothing re-aims at the shoot frame.
            pRangeWeapon.SetDirection(pDirection);
            pRangeWeapon.Shoot(EffectUtility.CommonEffectAdapter(pEnemy, null, damage_stat_, pDirection, push_speed_stat_.GetValue()), pDirection);
        }
    }
}
