/*
 * Waits in the stand animation until the goblin is on screen, then pushes sFinished on each
 * Update; the HFSM maps that event to Attack Start. This state begins every attack cycle, and
 * aiming off screen, random moves and the behavior choice all return here.
 */
using UnityEngine;

using Priterix.Effect;

using Valrarel;
using ZenraRen;
using Priterix.Enemy;

public class ArcherGoblinAttackStartCondition : State
{
    Priterix.Enemy.ArcherGoblin enemy_;

    public override void InitializeState()
    {
        base.InitializeState();

        this.enemy_ = this.pGameObjectTransform.GetComponent<Priterix.Enemy.ArcherGoblin>();
    }

    public override void CheckNotification(object sender, params object[] notification_parameters)
    {
    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {
        this.enemy_.pAnimator.Play(EnemyAnimationStates.sStand, 0, 0.0f);
    }

    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
    }

    protected override void Exit(int event_code, object sender, params object[] event_parameters)
    {
    }

    protected override void LateUpdate()
    {
    }

    protected override void Update()
    {
        if (this.enemy_.IsInScreen())
        {
            this.PushEvent(Transition.sFinished);
            return;
        }
    }
}
