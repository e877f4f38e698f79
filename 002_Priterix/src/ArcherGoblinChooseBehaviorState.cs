/*
 * After a shot, picks the next step with an even random split: sSkillShot leads to a random move,
 * and sSkillShotAvoied leads straight back to the attack condition.
 */
using System;
using UnityEngine;

using Valrarel;
using ZenraRen;

public class ArcherGoblinChooseBehaviorState : State
{
    private float behavior_choose_;

    public override void InitializeState()
    {
        base.InitializeState();
    }

    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
    }

    protected override void Exit(int event_code, object sender, params object[] event_parameters)
    {
    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {
        // Rolled once per visit, so Update keeps pushing the same event; 0.3 gives sSkillShot,
        // -0.4 gives sSkillShotAvoied, and exactly 0 counts as sSkillShot.
        this.behavior_choose_ = UnityEngine.Random.Range(-1.0f, 1.0f);
    }

    protected override void Update()
    {
        if (this.behavior_choose_ >= 0.0f)
        {
            this.PushEvent(Transition.sSkillShot);
        }
        else
        {
            this.PushEvent(Transition.sSkillShotAvoied);
        }
    }

    protected override void LateUpdate()
    {
    }
    public override void CheckNotification(object sender, params object[] notification_parameters)
    {
    }
}
