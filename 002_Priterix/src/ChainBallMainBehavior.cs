/*
 * Behavior state for the spiked ball. Its only work is to switch physical damage back on for the
 * enemy's health component every time it is entered; its child states do the moving.
 */
using UnityEngine;

using System;
using Valrarel;
using Priterix.Enemy;
using Priterix.Weapon;

public class ChainBallMainBehavior : ZenraRen.State
{
    private Priterix.Enemy.ChainBall enemy_ = null;

    public ChainBallMainBehavior()
    {
    }

    #region Event functions

    public override void InitializeState()
    {
        base.InitializeState();
        // Looked up once and used by Enter, so a ChainBall component must be on the same object.
        enemy_ = this.pGameObjectTransform.GetComponent<Priterix.Enemy.ChainBall>();
    }

    public override void CheckNotification(System.Object sender, params System.Object[] notification_parameters)
    {
    }

    protected override void BeforeFirstUpdate(int event_code, System.Object sender, params System.Object[] event_parameters)
    {
    }

    protected override void Enter(int event_code, System.Object sender, params System.Object[] event_parameters)
    {
        // Runs on every entry, including the returns from Hit and Halt that ChainBallHFSM wires
        // back to this state.
        enemy_.pHealthComponent.SetPhysicalDamageEnabled(true);
    }

    protected override void Exit(int event_code, System.Object sender, params System.Object[] event_parameters)
    {
    }

    protected override void LateUpdate()
    {
    }

    protected override void Update()
    {
    }

    #endregion
}
