/*
 * Decides on entry whether the ice creature shouts. The first entry pushes IaFirstTimeNotify and
 * clears the creature's first-time flag, and every later entry pushes SpawnDone instead. The flag
 * lives on the IceAbsorber component, so it outlasts this state; the other callbacks do nothing.
 */
using UnityEngine;
using Priterix.Enemy;

public class IceAbsorberFirstTimeSeeState : ZenraRen.State
{
    IceAbsorber enemy_;
    
    public override void InitializeState()
    {
        base.InitializeState();

        enemy_ = pGameObjectTransform.GetComponent<IceAbsorber>();
    }

    // This is the notification handler, whenever someone calls PushNotificationToState
    // this will be called.
    public override void CheckNotification(object sender, params object[] notification_parameters)
    {

    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {
        
    }

    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
        //Shouting only first time
        if(enemy_.GetIsFirstTime())
        {
            PushEvent((int)Priterix_EventsEnum.IaFirstTimeNotify);
            // Cleared right after the push, so any re-entry takes the SpawnDone branch.
            enemy_.SetIsFirstTime(false);
        }
        else
        {
            PushEvent((int)Priterix_EventsEnum.ANIMATION_COMPLETE);
        }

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
