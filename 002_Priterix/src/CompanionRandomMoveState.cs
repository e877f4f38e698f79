/*
 * Wanders in one random direction for a random time. On entry it picks a unit direction, faces it
 * once and draws a duration; each frame it then adds speed along that fixed direction. When the
 * duration has passed, it pushes sFinished.
 */
using System;
using UnityEngine;

using Priterix.Enemy;

using Valrarel;
using ZenraRen;

public class CompanionRandomMoveState : State
{
    protected Priterix.Enemy.EnemyBase pEnemy { get; private set; }

    [ExposeField]
    private TimeType time_type_ = TimeType.Player;
    private float pEnteringTime { get; set; }
    private Vector2 direction_;
    private float duration_;

    public override void InitializeState()
    {
        base.InitializeState();

        this.pEnemy = this.pGameObjectTransform.GetComponent<Priterix.Enemy.EnemyBase>();

        this.direction_ = Vector2.zero;
    }

    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
        this.pEnteringTime = Time.pPlayer.pTime;
    }

    protected override void Exit(int event_code, object sender, params object[] event_parameters)
    {
    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {
        this.pEnemy.pAnimator.Play(EnemyAnimationStates.sMove, 0, 0.0f);
        this.pEnemy.StoreRandomMoveSpeedFactor();
        // Components are drawn from -1 to 1 and then normalized; an all-zero draw gives a zero
        // direction, so the move animation plays without motion.
        this.direction_.Set(UnityEngine.Random.Range(-1.0f, 1.0f), UnityEngine.Random.Range(-1.0f, 1.0f));
        this.direction_.Normalize();
        // Facing is set once here rather than every frame, because the direction never changes
        // within a visit.
        this.pEnemy.pFaceDirectionComponent.SetDirection(this.direction_);

        this.duration_ = this.pEnemy.pMoveDurationRange.GetRandomFloat();
    }

    protected override void Update()
    {
        this.pEnemy.pMovementComponent.AddSpeed(this.pEnemy.GetMoveSpeed() * this.direction_);
        
        float time = Time.GetTimeData(this.time_type_).pTime; // NOTICE: TimeType Player를 사용한다.
        // Example: entering at 5.0 with duration 1.5 pushes sFinished from time 6.5 on, and a
        // duration of 0 pushes it on the first Update.
        if (time - pEnteringTime >= duration_)
        {
            PushEvent(Transition.sFinished);
            return;
        }
    }

    protected override void LateUpdate()
    {
    }
    public override void CheckNotification(object sender, params object[] notification_parameters)
    {
    }
}
