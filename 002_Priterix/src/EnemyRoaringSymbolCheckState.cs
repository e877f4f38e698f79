/*
 * Holds an enemy in its roaring animation while the StayInStand behaviour symbol is set, and
 * raises MoveDone on each Update that finds it clear. The animation restarts from its first frame
 * in BeforeFirstUpdate, and InitializeState must have cached pEnemy before that.
 */
using UnityEngine;
using Valrarel;
using Priterix;
using Priterix.Enemy;

public class EnemyRoaringSymbolCheckState : ZenraRen.State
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
        pEnemy.pAnimator.Play(EnemyAnimationStates.sRoaring, 0, 0f);
    }

    protected override void Update()
    {
        // If the symbol is already clear, MoveDone goes out on the first Update, so the roar may
        // show for only one frame.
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
