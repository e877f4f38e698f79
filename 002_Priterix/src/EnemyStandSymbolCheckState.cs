/*
 * Keeps an enemy in its stand animation, with no time limit, while the StayInStand behaviour
 * symbol is set. Once the symbol is clear, MoveDone is raised on each Update. InitializeState
 * caches the EnemyBase that the other callbacks use.
 */
using UnityEngine;
using Valrarel;
using Priterix;
using Priterix.Enemy;

public class EnemyStandSymbolCheckState : ZenraRen.State
{
    protected EnemyBase pEnemy { get; private set; }
    public override void InitializeState()
    {
        base.InitializeState();

        pEnemy = pGameObjectTransform.GetComponent<EnemyBase>();
    }

    // What to do when you first enter this state
    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
    }

    // What to do when you exit this state
    protected override void Exit(int event_code, object sender, params object[] event_parameters)
    {
    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {
        pEnemy.pAnimator.Play(EnemyAnimationStates.sStand, 0, 0f);
    }

    protected override void Update()
    {
        // Unlike EnemyStandState, there is no drawn duration to wait out; the state leaves on the
        // first Update if the flag was never set.
        if (!pEnemy.pBehaviourSymbols.CheckSymbol(EnemyBehaviourSymbolEnum.StayInStand))
        {
            PushEvent((int)Priterix_EventsEnum.ANIMATION_COMPLETE);
        }
    }

    // Called after all global Update
    protected override void LateUpdate()
    {
    }

    // This is the notification handler, whenever someone calls PushNotificationToState
    // this will be called.
    public override void CheckNotification(object sender, params object[] notification_parameters)
    {
    }
}
