/*
 * Moves the Goblin Queen toward a random point near its target until it is close enough to shoot.
 * Before the first update it starts the move animation, draws a minimum distance and an offset,
 * fixes a random speed factor and clears the melee flag. Each update then faces and pushes along
 * the direction from the sense component. Once that direction is no longer than the minimum
 * distance, it pushes SHOULD_SHOOT.
 */
using Priterix.AI;
using Priterix.Enemy;
using Priterix.MiniBoss;
using UnityEngine;
using Valrarel;
using ZenraRen;
using Valrarel.Utilities;

public class GoblinQueenMoveToPlayerState : State
{
    private GoblinQueen enemy_ = null;
    private Vector2 target_point_direction_ = Vector2.zero;
    private float minimun_distance_ = 0.0f;

    public GoblinQueenMoveToPlayerState()
        : base()
    { }

    public override void InitializeState()
    {
        base.InitializeState();
        enemy_ = pGameObjectTransform.GetComponent<GoblinQueen>();       
        target_point_direction_ = Vector2.zero;
    }

    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    { }

    protected override void Exit(int event_code, object sender, params object[] event_parameters)
    { }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {
        enemy_.pAnimator.Play(EnemyAnimationStates.sMove, 0, 0.0f);
        
        minimun_distance_ = enemy_.pMinimumDistance.GetRandomFloat();
        // Example: a minimum distance of 5 gives an offset inside a circle of radius 4, so the
        // queen heads for a point around the target rather than its centre.
        target_point_direction_ = RandomUtility.GetRandomPositionInCircle(minimun_distance_ * 0.8f);

        enemy_.StoreRandomMoveSpeedFactor();
        // Cleared on every run-up. GoblinQueenShouldMeleeState reads this flag and sends the queen
        // back to run up until something sets it again.
        enemy_.melee_atacked_ = false;
    }

    protected override void Update()
    {
        Vector2 target_direction = enemy_.pEnemySenseComponent.GetVectorToWaypoint(enemy_.transform.position, minimun_distance_, target_point_direction_);
        Vector2 target_vector = enemy_.pEnemySenseComponent.GetSelectedTargetVector();
        Vector2 normalized_target_direction = target_direction.normalized;

        // Compares squared lengths to avoid a square root. Example: a minimum of 3 stops movement
        // once the squared length is 9 or less.
        if (target_direction.sqrMagnitude <= minimun_distance_ * minimun_distance_)
        {
            PushEvent((int)EventCode.ANIMATION_END, null);
        }
        else
        {
            enemy_.pFaceDirectionComponent.SetDirection(normalized_target_direction);
            enemy_.pMovementComponent.AddSpeed(enemy_.GetMoveSpeed() * normalized_target_direction, false);
        }
    }

    protected override void LateUpdate()
    {
    }

    public override void CheckNotification(object sender, params object[] notification_parameters)
    {
    }
}
