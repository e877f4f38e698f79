/*
 * Refills an ice creature's shield in steps that shrink by 0.25 on each visit, then sends
 * IaToSummonNotify once the amount runs out. Enter reads the next amount, and BeforeFirstUpdate
 * refills by it and stores the amount minus 0.25. Exit always re-enables the shield component.
 */
using UnityEngine;
using Priterix.Enemy;

public class IceAbsorberAbsorbingState : ZenraRen.State
{
    IceAbsorber enemy_;
    float shield_amont;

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
        // If GetNextShieldAmont returns the stored value, a start of 1 refills 1, 0.75, 0.5 and
        // 0.25, and the next entry finds 0 and takes the else branch.
        if (shield_amont>0)
        {
            enemy_.pAnimator.Play(EnemyAnimationStates.IceAbsorder.sAbsorbing, 0, 0f);

            enemy_.shieldComponent.Refill(shield_amont);

            enemy_.SetNextShieldAmont(shield_amont - 0.25f);
        }
        else
        {
            enemy_.shieldComponent.Refill(0);
            PushEvent((int)Priterix_EventsEnum.IaToSummonNotify);
        }
    }

    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
        shield_amont = enemy_.GetNextShieldAmont();
    }

    protected override void Exit(int event_code, object sender, params object[] event_parameters)
    {
        enemy_.shieldComponent.SetEnabled(true);
    }

    protected override void LateUpdate()
    {
       
    }

    protected override void Update()
    {
        
    }
}
