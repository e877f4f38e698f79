/*
 * State that does nothing except re-raise the event it was entered with.
 */
using UnityEngine;

using Valrarel;
using ZenraRen;

public class RedoState : State
{
    protected override void Enter(int event_code, System.Object sender, params System.Object[] event_parameters)
    {
        // The same code, sender and parameters are forwarded, so this state's own transitions
        // decide where to go next. In SpitterWormHFSM, an EnemyHit arriving here leads straight
        // back to the hit state.
        PushEvent(event_code, sender, event_parameters);
    }

    protected override void Exit(int event_code, System.Object sender, params System.Object[] event_parameters)
    {

    }

    protected override void BeforeFirstUpdate(int event_code, System.Object sender, params System.Object[] event_parameters)
    {

    }

    protected override void Update()
    {
        
    }

    protected override void LateUpdate()
    {

    }

    public override void CheckNotification(System.Object sender, params System.Object[] notification_parameters)
    {

    }

}
