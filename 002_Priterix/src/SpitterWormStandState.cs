/*
 * Holds the spitter worm in its stand animation for a random duration, then pushes StandDone.
 * Enter records the enemy clock, BeforeFirstUpdate restarts the animation and draws the duration
 * from the worm's stand range, and Update compares elapsed enemy time against that duration.
 */
using System;

using UnityEngine;

using Priterix.Enemy;


public class SpitterWormStandState : ZenraRen.State
{
    protected Priterix.Enemy.SpitterWorm pEnemy { get; private set; }

    private float pEnteringTime { get; set; }

    private float duration_;

    public override void InitializeState()
    {
        base.InitializeState();

        // Requires a SpitterWorm component on the state's game object; without one GetComponent
        // returns null and pEnemy stays null.
        pEnemy = pGameObjectTransform.GetComponent<Priterix.Enemy.SpitterWorm>();
    }

    protected override void Enter(int event_code, System.Object sender, params System.Object[] event_parameters)
    {
        pEnteringTime = Time.pEnemy.pTime;
    }

    protected override void Exit(int event_code, System.Object sender, params System.Object[] event_parameters)
    {

    }

    protected override void BeforeFirstUpdate(int event_code, System.Object sender, params System.Object[] event_parameters)
    {
        pEnemy.pAnimator.Play(EnemyAnimationStates.sStand, 0, 0f);
        duration_ = pEnemy.pStandDurationRange.GetRandomFloat();
    }

    protected override void Update()
    {
        if(Time.pEnemy.pTime - pEnteringTime >= duration_)
        {
            // Fires on every Update after the duration has passed, until a transition leaves the
            // state.
            PushEvent((int)EnemyExitCode.StandDone);
        }
    }

    protected override void LateUpdate()
    {

    }

    public override void CheckNotification(System.Object sender, params System.Object[] notification_parameters)
    {

    }

}
