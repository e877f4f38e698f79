/*
 * Drives an enemy in one random straight direction for a random time, then raises MoveDone. Enter
 * stamps the entry time from Time.pEnemy.pTime. BeforeFirstUpdate starts the move animation,
 * stores a speed factor, picks and faces the direction, and draws the duration from
 * pMoveDurationRange. Update then adds speed each frame and compares elapsed time with that
 * duration.
 */
using UnityEngine;
using Valrarel;
using Priterix;
using Priterix.Enemy;

public class EnemyRandomMoveState : ZenraRen.State
{
    #region Cached Components

    protected EnemyBase pEnemy { get; private set; }

    #endregion
    #region Variables

    private float pEnteringTime
    {
        get;
        set;
    }

    Vector2 direction_;
    float duration_;
    #endregion

    #region Methods

    public override void InitializeState()
    {
        base.InitializeState();

        pEnemy = pGameObjectTransform.GetComponent<EnemyBase>();

        direction_ = Vector2.zero;
    }

    // What to do when you first enter this state
    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
        pEnteringTime = Time.pEnemy.pTime;
    }

    // What to do when you exit this state
    protected override void Exit(int event_code, object sender, params object[] event_parameters)
    {
    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {
        pEnemy.pAnimator.Play(EnemyAnimationStates.sMove, 0, 0f);
        pEnemy.StoreRandomMoveSpeedFactor();

        // Each axis is drawn in [-1, 1] and then normalized, so speed does not depend on the
        // angle; for example, (0.3, 0.4) becomes (0.6, 0.8).
        direction_.Set(Random.Range(-1f, 1f), Random.Range(-1f, 1f));
        direction_.Normalize();

        pEnemy.pFaceDirectionComponent.SetDirection(direction_);

        duration_ = pEnemy.pMoveDurationRange.GetRandomFloat();
    }

    protected override void Update()
    {
        pEnemy.pMovementComponent.AddSpeed(pEnemy.GetMoveSpeed() * direction_, false);

        // Once elapsed time reaches duration_, MoveDone is pushed on every later Update while this
        // state runs; entry at 10 with duration 2 fires from time 12.
        if (Time.pEnemy.pTime - pEnteringTime >= duration_)
        {
            PushEvent((int)Priterix_EventsEnum.ANIMATION_COMPLETE);
        }
    }
    // Called after all global Update
    protected override void LateUpdate()
    {
    }

    // This is the notification handler, whenever someone calls PushNotificationToState
    // this will be called.
    public override void CheckNotification(object sender, params object[] notification_parameters)
    {
    }

    #endregion
}
