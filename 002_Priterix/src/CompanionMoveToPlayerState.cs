/*
 * Walks the character toward a point offset from its selected target. On entry it picks a random
 * unit offset, a reach distance and a speed factor; each frame it heads along the target vector
 * plus offset times reach. Once the target is within the reach distance, it pushes
 * sIsInReachDistance instead of moving.
 */
using System;
using UnityEngine;

using Priterix.Enemy;

using Valrarel;
using ZenraRen;

public class CompanionMoveToPlayerState : State
{
    protected Priterix.Enemy.EnemyBase pEnemy { get; private set; }

    private Vector2 m_targetPointDirection;

    public override void InitializeState()
    {
        base.InitializeState();

        this.pEnemy = this.pGameObjectTransform.GetComponent<Priterix.Enemy.EnemyBase>();
        this.m_targetPointDirection = Vector2.zero;
    }

    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
    }

    protected override void Exit(int event_code, object sender, params object[] event_parameters)
    {
    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {
        this.pEnemy.pAnimator.Play(EnemyAnimationStates.sMove, 0, 0.0f);

      
        // 타겟 주변 원에 포인트를 전역 양비간 값을 찍고 다져서 그 포인트로 이동
        this.m_targetPointDirection.Set(UnityEngine.Random.Range(-1.0f, 1.0f), UnityEngine.Random.Range(-1.0f, 1.0f));
        // Both axes are drawn from -1 to 1 before normalizing, so headings lean toward the
        // diagonals, and an all-zero draw stays zero, leaving the plain target direction.
        this.m_targetPointDirection.Normalize();


        // This has to run before Update, which reads pCurrentReachDistance both for the offset and
        // for the stop check.
        this.pEnemy.GenerateRandomReachDistance();
        this.pEnemy.StoreRandomMoveSpeedFactor();
    }
    protected override void Update()
    {
        Vector2 direction_vector = this.pEnemy.pEnemySenseComponent.GetSelectedTargetVector();
        Vector2 target_point_vector = (direction_vector + this.pEnemy.pCurrentReachDistance * this.m_targetPointDirection).normalized;
        // Example: with reach 0.5 and vector (0.3, 0.4), 0.25 <= 0.25 holds, so the event is
        // pushed and no speed is added.
        if (direction_vector.sqrMagnitude <= this.pEnemy.pCurrentReachDistance * this.pEnemy.pCurrentReachDistance)
        {
            PushEvent(Transition.sIsInReachDistance);
            return;
        }
        
        this.pEnemy.pFaceDirectionComponent.SetDirection(target_point_vector);
        this.pEnemy.pMovementComponent.AddSpeed(this.pEnemy.GetMoveSpeed() * target_point_vector);
    }

    protected override void LateUpdate()
    {
    }
    public override void CheckNotification(object sender, params object[] notification_parameters)
    {
    }
}
