/*
 * Walks the boss toward a point offset randomly around the selected target and pushes STOP once it
 * is within a randomly picked distance. BeforeFirstUpdate starts the move animation and picks the
 * distance, the offset and a speed factor, and Update steers toward that point each frame.
 */
using UnityEngine;
using ZenraRen;
using Priterix;
using Valrarel.Utilities;
using Priterix.Enemy;

public class NoharMoveToPlayerState : State
{
    private Nohar enemy_;
    private Vector2 target_point_direction_;
    private float minimun_distance_;

    public NoharMoveToPlayerState() : base() { }

    public override void InitializeState()
    {
        base.InitializeState();
        enemy_ = pGameObjectTransform.GetComponent<Nohar>();
        target_point_direction_ = Vector2.zero;
    }

    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
   
    }

    protected override void Exit(int event_code, object sender, params object[] event_parameters)
    {

    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {
        enemy_.pAnimator.Play(EnemyAnimationStates.sMove, 0, 0f);

        minimun_distance_ = enemy_.pMinimumDistance.GetRandomFloat(); 
        // The offset lies within 80% of the stopping distance; with a distance of 5 it is at most
        // 4 units from the target.
        target_point_direction_ = RandomUtility.GetRandomPositionInCircle(minimun_distance_ * 0.8f);
        enemy_.StoreRandomMoveSpeedFactor();

    
        // Clearing the flag makes NoharShouldMeleeState choose NEARBY again after this approach.
        enemy_.melee_atacked_ = false;
    }

    protected override void Update()
    {
        Vector2 target_approach_vector = enemy_.pEnemySenseComponent.GetVectorToWaypoint(enemy_.transform.position, minimun_distance_, target_point_direction_);
        Vector2 target_vector = enemy_.pEnemySenseComponent.GetSelectedTargetVector();

        Vector2 desired_direction = target_approach_vector.normalized;

        // Squared lengths are compared to avoid a square root; with a distance of 3, STOP comes
        // once the waypoint vector is 3 units long or less (9 squared).
        if (target_approach_vector.sqrMagnitude <= minimun_distance_ * minimun_distance_)
        {
            PushEvent((int)Priterix_EventsEnum.ANIMATION_COMPLETE, null);
        }
        else
        {
            enemy_.pFaceDirectionComponent.SetDirection(desired_direction);
            enemy_.pMovementComponent.AddSpeed(enemy_.GetMoveSpeed() * desired_direction);
        }
    }

    protected override void LateUpdate()
    {
     
    }

    public override void CheckNotification(object sender, params object[] notification_parameters)
    {
        
    }
}
