/*
 * Drives the claw's lunge along a curve. The direction is captured once in BeforeFirstUpdate from
 * the facing direction, and each Update adds speed by how much the curve's value changes over that
 * frame's enemy delta time, so a steep part of the curve gives a strong push.
 */
using System;
using UnityEngine;
using Priterix.Enemy;
using ZenraRen;

/// <summary>
/// A class DarkClawAttackStartState.
/// </summary>
public class DarkClawAttackStartState : EnemyAttackStartState
{
    [ExposeField]
    private AnimationCurve move_curve_;

    private Vector2 direction_;

    private float time_;

    public DarkClawAttackStartState()
    {
    }

    protected override void Enter(int event_code, System.Object sender, params System.Object[] event_parameters)
    {
        base.Enter(event_code, sender, event_parameters);

        time_ = 0.0f;
    }

    protected override bool pDisableHit { get { return false; } }

    protected override bool pSetFaceDirectionInUpdate { get { return true; } }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {
        base.BeforeFirstUpdate(event_code, sender, event_parameters);

        direction_ = pEnemy.pFaceDirectionComponent.pDirectionVector;
    }

    protected override void Update()
    {
        base.Update();

        float before = move_curve_.Evaluate(time_);
        time_ += Time.pEnemy.pDeltaTime;
        float after = move_curve_.Evaluate(time_);

        // Example: if the curve goes from 0.2 to 0.5 within a frame, 0.3 times the direction is
        // added, and a flat part adds nothing.
        pEnemy.pMovementComponent.AddSpeed((after - before) * direction_, false);
    }
}
