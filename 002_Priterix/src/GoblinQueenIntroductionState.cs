/*
 * Plays the Goblin Queen's introduction animation once, just before the state's first update.
 * Every other hook is empty, so leaving this state depends on events pushed from elsewhere.
 */
using UnityEngine;
using ZenraRen;
using Priterix.MiniBoss;
using Priterix.Enemy;

public class GoblinQueenIntroductionState : State
{
    private GoblinQueen enemy_ = null;

    public GoblinQueenIntroductionState()
        : base()
    { }

    public override void InitializeState()
    {
        base.InitializeState();
        enemy_ = pGameObjectTransform.GetComponent<GoblinQueen>();
    }

    public override void CheckNotification(object sender, params object[] notification_parameters)
    {
    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {
        // enemy_ is fetched in InitializeState from the same GameObject, so InitializeState must
        // have run before this.
        enemy_.pAnimator.Play(EnemyAnimationStates.GoblinQueen.sIntroduction);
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
    }
}
