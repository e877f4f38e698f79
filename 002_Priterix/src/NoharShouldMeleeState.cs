/*
 * Decides between melee and other attacks from the shared melee_atacked_ flag.
 * NoharMoveToPlayerState clears the flag and NoharStunAttackState sets it, so the result is NEARBY
 * until a stun attack has run since the last approach, then READY.
 */
using ZenraRen;

class NoharShouldMeleeState : State
{
    private Nohar enemy_;

    public NoharShouldMeleeState() : base() { }

    public override void InitializeState()
    {
        base.InitializeState();
        enemy_ = pGameObjectTransform.GetComponent<Nohar>();
    }

    public override void CheckNotification(object sender, params object[] notification_parameters)
    {

    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {
        if (enemy_.melee_atacked_ == false)
        {
            PushEvent((int)Priterix_EventsEnum.NEARBY);
        }
        else
        {
            PushEvent((int)Priterix_EventsEnum.READY);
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
