/*
 * Checks the boss's health on every frame of the first phase. Once it is 800 points or less, it
 * raises ENTER_MID_HEALTH_PHASE. The state machine that holds this state decides where that event
 * leads.
 */
using ZenraRen;

public class ScorpionPhase01Behavior : State
{
    Priterix.Enemy.EnemyBase enemy_;
    public ScorpionPhase01Behavior() : base() { }

    public override void InitializeState()
    {
        base.InitializeState();

        // Cached once so that Update can read pHealthComponent every frame without a component
        // lookup. This assumes the state's game object carries an EnemyBase.
        enemy_ = pGameObjectTransform.GetComponent<Priterix.Enemy.EnemyBase>();
    }

    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
    }

    protected override void Exit(int event_code, object sender, params object[] event_parameters)
    {
    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {
    }

    protected override void Update()
    {
        // This check sits in Update, so the event is pushed again on every frame the condition
        // holds while this state is active.
        if (enemy_.pHealthComponent.IsPointEqualOrLess(800))
        {
            PushEvent((int)Priterix_EventsEnum.ENTER_MID_HEALTH_PHASE, null);
        }
    }

    protected override void LateUpdate()
    {
    }

    public override void CheckNotification(object sender, params object[] notification_parameters)
    {
    }
}
