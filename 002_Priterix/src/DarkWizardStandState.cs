/*
 * Holds the dark wizard in the stand pose for a random time, then chooses one of two behaviours
 * from a roll made on entry and pushes DARK_WIZARD_BEHAVIOR1 or DARK_WIZARD_BEHAVIOR2. In the HFSM
 * this stand state leads to Random Move or Move to Player by event code.
 */
using ZenraRen;
using UnityEngine;

public class DarkWizardStandState : State
{
    private float duration_;
    private float behavior_choose_;

    private float pEnteringTime
    {
        get;
        set;
    }

    protected Priterix.Enemy.DarkWizard pEnemy
    {
        get;
        private set;
    }

    public override void InitializeState()
    {
        base.InitializeState();

        pEnemy = pGameObjectTransform.GetComponent<Priterix.Enemy.DarkWizard>();
    }

    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
        pEnteringTime = Time.pEnemy.pTime;

        // Roll in 0 to 2; with the 1.3 threshold below, BEHAVIOR1 comes up about 35% of the time
        // and BEHAVIOR2 about 65%.
        behavior_choose_ = Random.Range(0f, 2f);
        return;
    }

    protected override void Exit(int event_code, object sender, params object[] event_parameters)
    {
        return;
    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {
        pEnemy.pAnimator.Play(Priterix.Enemy.EnemyAnimationStates.sStand, 0, 0f);

        duration_ = pEnemy.pStandDurationRange.GetRandomFloat();
    }

    protected override void Update()
    {
        if (Time.pEnemy.pTime - pEnteringTime >= duration_)
        {
            // A roll of 1.5 gives BEHAVIOR1; exactly 1.3 gives BEHAVIOR2. The event repeats each
            // update after the duration until the state is left.
            if(behavior_choose_ > 1.3f)
            {
                PushEvent(
                    (int)Priterix_EventsEnum.DARK_WIZARD_BEHAVIOR1
                );
            }

            else
            {
                PushEvent(
                    (int)Priterix_EventsEnum.DARK_WIZARD_BEHAVIOR2
                );
            }
        }
    }

    protected override void LateUpdate()
    {
        return;
    }

    public override void CheckNotification(object sender, params object[] notification_parameters)
    {
        return;
    }
}
