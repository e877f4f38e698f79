/*
 * Secondary-attack counterpart of the primary hold-in-move state. The first update plays the
 * secondary hold-in-move animation. Every update adds speed scaled by Linda's secondary attack
 * move speed factor instead of a stat lookup.
 */
using UnityEngine;
using Priterix;

public class Daughter01SAttackHoldInMoveState : ZenraRen.State
{
    private Priterix.Player.Linda player_;

    public Daughter01SAttackHoldInMoveState() : base() { }

    public override void InitializeState()
    {
        base.InitializeState();
        player_ = pGameObjectTransform.GetComponent<Priterix.Player.Linda>();
    }

    protected override void Enter(int event_code, object sender, params object[] event_parameters) { }

    protected override void Exit(int event_code, object sender, params object[] event_parameters) { }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {
        player_.pAnimation.Play("SAttackHoldInMove");
    }

    protected override void Update()
    {
        // Zero input normalizes to a zero vector, so standing still adds no speed.
        player_.pMovementComponent.AddSpeed(player_.secondaryAttackMoveSpeedFactor * player_.GetMoveSpeed() * player_.pPlayerInputsController.pInputMoveDirection.normalized);
    }

    protected override void LateUpdate() { }

    public override void CheckNotification(object sender, params object[] notification_parameters) { }
} 
