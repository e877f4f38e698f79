/*
 * Chooses between a melee attack and another run-up by reading the queen's melee_atacked_ flag
 * once, before the first update, and does nothing else.
 */
using ZenraRen;
using Priterix.MiniBoss;

internal class GoblinQueenShouldMeleeState : State
{
    private GoblinQueen enemy_ = null;

    public GoblinQueenShouldMeleeState()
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
        // GoblinQueenMoveToPlayerState clears this flag before every run-up. A melee attack is
        // therefore chosen only when something has set the flag since then; otherwise
        // SHOULD_RUN_UP is pushed.
        if (!enemy_.melee_atacked_)
        {
            PushEvent((int)GoblinQueen.EventCode.GO_TO_CHOOSE_BEHAVIOR, null);
        }
        else
        {
            PushEvent(ZenraRen.ConstValues.kNoEvent_EventCode, null);
            
        }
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
