/*
 * Walks the boss toward a waypoint near the selected target and pushes a change-state event once
 * it is within a minimum distance. BeforeFirstUpdate starts the move animation from frame zero and
 * draws the minimum distance. It also draws a random offset inside a circle of 0.8 times that
 * distance, stores a random speed factor and clears the boss's melee flag. Update then turns the
 * boss and adds speed toward the waypoint every frame.
 */
using UnityEngine;

public class ScorpionKingMoveToPlayerState : ZenraRen.State {
    const int EVENT_CHANGE_STATE = 46;

    Priterix.Boss.ScorpionKing enemy_;
    Vector2 target_point_direction_;
    float minimun_distance_;
    
    public ScorpionKingMoveToPlayerState() : base() { }
    
    public override void InitializeState() {
        base.InitializeState();

        enemy_ = pGameObjectTransform.GetComponent<Priterix.Boss.ScorpionKing>();
        target_point_direction_ = Vector2.zero;
    }
    
    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    { }

    protected override void Exit(int event_code, object sender, params object[] event_parameters)
    { }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters) {
        enemy_.pAnimator.Play(Priterix.Enemy.EnemyAnimationStates.sMove, 0, 0f);
        minimun_distance_ = enemy_.pMinimumDistance.GetRandomFloat();
        // The offset radius stays below the stop distance, e.g. a drawn distance of 5 gives an
        // offset no longer than 4.
        target_point_direction_ = Valrarel.Utilities.RandomUtility.GetRandomPositionInCircle(minimun_distance_ * 0.8f);
        enemy_.StoreRandomMoveSpeedFactor();

        // Clearing this flag is what lets ScorpionKingShouldMeleeState push its melee event on its
        // next decision.
        enemy_.melee_atacked_ = false;
    }

    protected override void Update() {
        Vector2 vector_to_player = enemy_.pEnemySenseComponent.GetVectorToWaypoint(enemy_.transform.position, minimun_distance_,target_point_direction_);

        Vector2 real_vector_to_player = enemy_.pEnemySenseComponent.GetSelectedTargetVector();

        Vector2 direction = vector_to_player.normalized;

        // Squared lengths are compared, so no square root is needed. On every frame inside the
        // range the event is pushed and no speed is added.
        if(vector_to_player.sqrMagnitude <= minimun_distance_ * minimun_distance_) {
            PushEvent(EVENT_CHANGE_STATE);
        }
        else {
            enemy_.pFaceDirectionComponent.SetDirection(direction);
            enemy_.pMovementComponent.AddSpeed(enemy_.GetMoveSpeed() * direction);
        }
    }

    protected override void LateUpdate() { }

    public override void CheckNotification(System.Object sender, params System.Object[] notification_parameters)
    {
    }
}
