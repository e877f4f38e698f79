/*
 * Death state of the boss's shield. It turns off physical damage and pushing on Enter, restores
 * both on Exit, and plays the shield's "Die" clip on the main animator.
 */
using ZenraRen;
using Priterix.Enemy;

public class NoharShieldDieState : State
{
    protected NoharShield enemy_;

    public NoharShieldDieState() : base() { }

    public override void InitializeState()
    {
        base.InitializeState();
        enemy_ = pGameObjectTransform.GetComponent<NoharShield>();
        enemy_.GetComponent<Priterix.PushComponent>();
    }

    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
        enemy_.pHealthComponent.SetPhysicalDamageEnabled(false);
        enemy_.pPushComponent.pIsPushEnabled = false;
    }

    protected override void Exit(int event_code, object sender, params object[] event_parameters)
    {
        enemy_.pHealthComponent.SetPhysicalDamageEnabled(true);
        // Restoring both here matters because a pooled shield instance can be acquired again.
        enemy_.pPushComponent.pIsPushEnabled = true;
    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {
        enemy_.pMainAnimator.Play("Die");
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
