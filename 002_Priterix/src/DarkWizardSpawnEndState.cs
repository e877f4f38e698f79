/*
 * Plays the dark wizard's attack-end animation from its first frame and does nothing else. In the
 * In Reach loop the HFSM moves it on to Stand 1233 when event code 11 arrives from outside this
 * state.
 */
using UnityEngine;
using ZenraRen;

public class DarkWizardSpawnEndState : State
{
    private Priterix.Enemy.DarkWizard enemy_;

    public override void InitializeState()
    {
        base.InitializeState();

        enemy_ = pGameObjectTransform.GetComponent<Priterix.Enemy.DarkWizard>();
    }

    public override void CheckNotification(object sender, params object[] notification_parameters)
    {
        return;
    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {
        // Normalized time 0 replays the clip from its start on every entry.
        enemy_.pAnimator.Play(Priterix.Enemy.EnemyAnimationStates.DarkWizard.sAttackEnd, 0, 0f);
    }

    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
        return;
    }

    protected override void Exit(int event_code, object sender, params object[] event_parameters)
    {
        return;
    }

    protected override void LateUpdate()
    {
        return;
    }

    protected override void Update()
    {
        return;
    }
}
