/*
 * Waits for a chase time drawn from chasing_time_, measured on the enemy clock from Enter. It then
 * raises the next move using a roll made on first update: below 0.5 gives THROWPOISONORB_MELEE,
 * and anything else gives BEHAVIORCHOOSE_MELEE.
 */
using ZenraRen;
using UnityEngine;
using Priterix.Boss;

class ScorpionKingChassingState : State
{
    float pEnteringTime { get; set; }

    [ExposeField]
    Valrarel.RangeValue chasing_time_;

    float behavior_choose_;
    float duration_;

    public override void CheckNotification(object sender, params object[] notification_parameters)
    {
    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {
        duration_ = chasing_time_.GetRandomFloat();
        behavior_choose_ = Random.Range(0f, 1f);
    }

    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
        pEnteringTime = Time.pEnemy.pTime;
    }

    protected override void Exit(int event_code, object sender, params object[] event_parameters)
    {
    }

    protected override void LateUpdate()
    {
    }

    protected override void Update()
    {
        if (Time.pEnemy.pTime - pEnteringTime >= duration_)
        {
            // Example: a roll of 0.3 gives the poison orb, while 0.5 or higher gives melee. The
            // roll stays fixed for the whole visit.
            if (behavior_choose_ < 0.5f)
            {
                PushEvent((int)Priterix_EventsEnum.DARK_WIZARD_BEHAVIOR1);
            }
            else
            {
                PushEvent((int)Priterix_EventsEnum.DARK_WIZARD_BEHAVIOR2);
            }
        }
    }
}
