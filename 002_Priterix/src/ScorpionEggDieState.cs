/*
 * When the egg enters its Die state, this passes the damage effect that came with the event to
 * ScorpionEgg.Destruction, which drops loot and removes the egg.
 */
using ZenraRen;

public class ScorpionEggDieState : State
{
    ScorpionEgg egg_;
    public ScorpionEggDieState() : base() { }

    public override void InitializeState()
    {
        base.InitializeState();

        egg_ = pGameObjectTransform.GetComponent<ScorpionEgg>();
    }

    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
    }

    protected override void Exit(int event_code, object sender, params object[] event_parameters)
    {
    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {
        // Expects the first event parameter to be the DamageEffect. ScorpionEgg.AnimationDie
        // pushes its stored effect in that position.
        egg_.Destruction(event_parameters[0] as Priterix.Effect.DamageEffect);
    }

    protected override void Update()
    {
    }

    protected override void LateUpdate()
    {
    }

    public override void CheckNotification(object sender, params object[] notification_parameters)
    {
    }
}
