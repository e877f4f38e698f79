/*
 * Carries out a destructible object's death: when the state starts, it passes the DamageEffect
 * from the entering event to the Destructible found on its object.
 */
using UnityEngine;
using ZenraRen;
using Priterix.Effect;


public class DestructibleDieState : State {

    private Priterix.Objects.Destructible destructible_;

    override public void InitializeState()
    {
        base.InitializeState();
        // A Destructible must be on the same object, or destructible_ stays null.
        destructible_ = pGameObjectTransform.GetComponent<Priterix.Objects.Destructible>();
    }

    protected override void Enter(int event_code, object sender, params object[] event_parameters) { }

    protected override void Exit(int event_code, object sender, params object[] event_parameters){}
   
    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {
        // The first parameter must be the DamageEffect that Destructible.OnDie sends with event
        // 17, because Destruction reads its direction and owner.
        destructible_.Destruction(event_parameters[0] as DamageEffect);
    }

    protected override void Update(){}

    protected override void LateUpdate(){}

    public override void CheckNotification(object sender, params object[] notification_parameters){}
}
