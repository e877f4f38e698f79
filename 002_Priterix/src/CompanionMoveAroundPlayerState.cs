/*
 * Moves the character sideways around its selected target for a random time. Each frame it turns
 * the target direction by 90 degrees toward a side picked on entry, faces that way and adds speed
 * along it. Once the move duration drawn on entry has passed, it pushes sFinished.
 */
using System;
using UnityEngine;

using Priterix.Enemy;

using Valrarel;
using ZenraRen;

public class CompanionMoveAroundPlayerState : State
{
    private const float kErrorAngle = 90.0f;

    protected Priterix.Enemy.EnemyBase pEnemy { get; private set; }

    [ExposeField]
    private TimeType time_type_ = TimeType.Player;
    private float pEnteringTime { get; set; }
    private float duration_;

    private int left_or_right_;

    public override void InitializeState()
    {
        base.InitializeState();

        this.pEnemy = this.pGameObjectTransform.GetComponent<Priterix.Enemy.EnemyBase>();
    }

    /// <summary>
    /// pEnteringTime always comes from the Player clock, so the elapsed-time check in Update only
    /// compares like with like while time_type_ stays Player.
    /// </summary>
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
        this.duration_ = this.pEnemy.pMoveDurationRange.GetRandomFloat();
        
        // 좌 or 우
        if (UnityEngine.Random.Range(0, 2) == 0)
        {
            // Random.Range(0, 2) returns 0 or 1, so the side is -1 here or 1 below with even odds.
            this.left_or_right_ = -1;
        }
        else
        {
            this.left_or_right_ = 1;
        }
    }

    protected override void Update()
    {
        Vector2 target_direction_vector = this.pEnemy.pEnemySenseComponent.GetSelectedTargetVector();
        
        // Example: a target straight to the right gives vector (1, 0) and angle 0; side 1 gives
        // pi_alpha = pi/2 and direction (0, 1), side -1 gives (0, -1), so the path stays tangent
        // to a circle around the target.
        float pi = Mathf.Atan2(target_direction_vector.y, target_direction_vector.x);
        float alpha = Mathf.PI / 2.0f;
        float pi_alpha = pi + (this.left_or_right_ * alpha);

        target_direction_vector.Set(Mathf.Cos(pi_alpha), Mathf.Sin(pi_alpha));
        target_direction_vector.Normalize();

        this.pEnemy.pFaceDirectionComponent.SetDirection(target_direction_vector);
        this.pEnemy.pMovementComponent.AddSpeed(this.pEnemy.GetMoveSpeed() * target_direction_vector);
        
        float time = Time.GetTimeData(this.time_type_).pTime; // NOTICE: TimeType Player를 사용한다.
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
