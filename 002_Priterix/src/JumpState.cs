/*
 * Moves an entity from its position to targetPosition while lifting a separate body transform
 * along a height curve, with both driven by one progress value from 0 to 1. Subclasses supply the
 * transforms, the movement component, the jump data and the target, and may override Landing.
 * BeforeFirstUpdate fixes the start point and the speeds that Update depends on, so it must run
 * before the first Update.
 */
using UnityEngine;

using Valrarel;
using ZenraRen;

using Priterix;
using Priterix.Enemy;

public abstract class JumpState : State
{
    protected abstract Transform transform { get; }
    protected abstract Transform body { get; } // for 착지 동작
    protected abstract MovementComponent movementComponent { get; }
    protected abstract JumpData jumpData { get; }

    protected float landing_fraction_ = 1f;

    protected abstract Vector2 targetPosition { get; }

    private Vector2 m_startPosition;

    private float m_moveSpeed;    // 이동 속도
    private float m_bodyMoveSpeed;

    private float fraction_; // 보정이동 비율
    private bool landing_started_ = false;

    protected override void Enter(int event_code, System.Object sender, params System.Object[] event_parameters)
    {
        landing_started_ = false;
    }
    protected override void Exit(int event_code, System.Object sender, params System.Object[] event_parameters)
    {

    }
    protected override void BeforeFirstUpdate(int event_code, System.Object sender, params System.Object[] event_parameters)
    {
        m_startPosition = transform.position;
        m_bodyMoveSpeed = jumpData.speed.GetRandomFloat();
        // Progress grows by m_bodyMoveSpeed per second, so the jump lasts 1 / m_bodyMoveSpeed
        // seconds, and scaling the distance by the same rate covers it in that time. For example,
        // a distance of 4 and a rate of 2 give a 0.5 s jump at 8 units per second.
        m_moveSpeed = ((Vector2)targetPosition - m_startPosition).magnitude * m_bodyMoveSpeed;

        fraction_ = 0;
    }
    protected override void Update()
    {
        fraction_ += m_bodyMoveSpeed * Time.GetTimeData(TimeType.Enemy).pDeltaTime;

        // Landing runs once per entry, and only after progress strictly exceeds landing_fraction_;
        // Enter clears the flag so the next jump can land again.
        if(!landing_started_ && fraction_ > landing_fraction_)
        {
            Landing();
            landing_started_ = true;
        }

        if(fraction_ < 1f)
        {
            // 이동
            Vector2 lerp_target = Vector2.Lerp(m_startPosition, targetPosition, fraction_);
            // Speed is aimed at the interpolated point for this frame, not at the final target, so
            // the path bends back toward the straight line if the entity is pushed off it.
            movementComponent.AddSpeed((lerp_target - (Vector2)transform.position).normalized * m_moveSpeed, false);
            
            // 위아래
            Vector3 pos = body.localPosition;
            pos.y = jumpData.curve.Evaluate(fraction_);
            body.localPosition = pos;
        }
        else
        {
            // 위아래 원위치
            Vector3 pos = body.localPosition;
            pos.y = 0;
            body.localPosition = pos;

            PushEvent((int)EnemyExitCode.EnemyOK);
        }
    }
    protected virtual void Landing()
    {

    }
    protected override void LateUpdate()
    {

    }
    public override void CheckNotification(System.Object sender, params System.Object[] notification_parameters)
    {

    }

}
