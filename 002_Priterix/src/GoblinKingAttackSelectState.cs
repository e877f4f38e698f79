/*
 * Looks up the goblin king on its own object when the state is initialized. On entry it pushes
 * event 80, but only while the king's next attack number is 1. Every other callback does nothing.
 */
using Priterix.Enemy;

public class GoblinKingAttackSelectState : ZenraRen.State
{
    private Priterix.MiniBoss.GoblinKing enemy_;

    public override void InitializeState()
    {
        base.InitializeState();
        // The GoblinKing component must be on the same object, or Enter fails on the null
        // reference.
        enemy_ = pGameObjectTransform.GetComponent<Priterix.MiniBoss.GoblinKing>();
    }

    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
        if(enemy_.GetNextAttackNumber() == 1)
        {
            PushEvent(80, null);
        }
    }

    protected override void Exit(int event_code, object sender, params object[] event_parameters)
    {

    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {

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
