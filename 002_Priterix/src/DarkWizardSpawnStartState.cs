/*
 * Plays the attack-start animation from its first frame as the corruption loop begins; every other
 * hook is empty. The HFSM leaves it for Spawn Corruption on event code 11, raised outside this
 * state.
 */
using ZenraRen;
using UnityEngine;

public class DarkWizardSpawnStartState : State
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
        // Normalized time 0 plays from the start on every entry.
        enemy_.pAnimator.Play(Priterix.Enemy.EnemyAnimationStates.sAttackStart, 0 ,0f);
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
