/*
 * Ghost retreat state: each Update it faces the selected target but moves directly away from it at
 * the enemy's move speed. After a random duration it pushes ANIMATION_COMPLETE so the machine can
 * leave the state.
 */
using UnityEngine;

using ZenraRen;
using Priterix;
using Priterix.Enemy;

public class GhostMoveFarFromPlayer : State {
    private float duration_;

    public GhostMoveFarFromPlayer()
        : base() {
    }

    protected EnemyBase pEnemy { get; private set; }

    private float pEnteringTime { get; set; }

    public override void InitializeState() {
        base.InitializeState();

        pEnemy = pGameObjectTransform.GetComponent<EnemyBase>();
    }

    protected override void Enter(int event_code, object sender, params object[] event_parameters) {
        pEnteringTime = Time.pEnemy.pTime;
    }

    protected override void Exit(int event_code, object sender, params object[] event_parameters) {
    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters) {
        pEnemy.pAnimator.Play(EnemyAnimationStates.sMove, 0);

        // Speed factor and duration are drawn once per entry, so each retreat differs in pace and
        // length.
        pEnemy.StoreRandomMoveSpeedFactor();

        duration_ = pEnemy.pMoveDurationRange.GetRandomFloat();
    }
    protected override void Update() {
        Vector2 target_vector = pEnemy.pEnemySenseComponent.GetSelectedTargetVector();
        Vector2 direction = target_vector.normalized;

        pEnemy.pFaceDirectionComponent.SetDirection(direction);
        // The negative scale reverses the direction, so facing stays toward the target while
        // movement goes away from it.
        pEnemy.pMovementComponent.AddSpeed(-1.0f * pEnemy.GetMoveSpeed() * direction);

        // Once the duration has passed, the event is pushed on every Update until the state is
        // left.
        if (Time.pEnemy.pTime - pEnteringTime > duration_) {
            PushEvent((int)Priterix_EventsEnum.ANIMATION_COMPLETE, null);
        }
    }

    protected override void LateUpdate() {
    }

    public override void CheckNotification(object sender, params System.Object[] notification_parameters) {
    }
}
