/*
 * Decides whether the boss must first wind up a poison shot or can fire at once. Enter switches to
 * auto retargetting toward the nearest seekable target and draws a random distance.
 * BeforeFirstUpdate then tests the target's reach against that distance plus an exposed offset and
 * pushes exactly one of two events.
 */
using UnityEngine;
using Valrarel.Utilities;
using Priterix.Boss;
using Priterix;
using Priterix.AI;
using Priterix.Enemy;

public class ScorpionKingShoulShootPoisonState : ZenraRen.State
{
    const int EVENT_POISON_SHOOT_START = 83;
    const int POISON_SHOOT = 88;

    Priterix.Boss.ScorpionKing enemy_;

    float distance_;

    [ZenraRen.ExposeField] 
    float charge_offset_;

    public override void InitializeState() {
        base.InitializeState();

        enemy_ = pGameObjectTransform.GetComponent<Priterix.Boss.ScorpionKing>();
    }
    
    public override void CheckNotification(System.Object sender, params System.Object[] notification_parameters) {}

    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
        enemy_.pEnemySenseComponent.SetTargettingMethod(EnemySenseComponent.RetargettingMode.Auto,
                                                                (target) => target.GetIsSeekableNow(),
                                                                SeekManagerComponent.sSingleton.MostNearTargetComparison(enemy_.transform),
                                                                null,
                                                                true);
        distance_ = enemy_.pMinimumDistance.GetRandomFloat();
    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters) {
        // If the target is not reached within distance plus offset, the start event is pushed, and
        // otherwise the direct shoot event. E.g. a distance of 4 and an offset of 2 push the start
        // event only when the target is beyond 6.
        if(!enemy_.pEnemySenseComponent.IsTargetReached(distance_ + charge_offset_)) {
            PushEvent(EVENT_POISON_SHOOT_START);
        }
        else {
            PushEvent(POISON_SHOOT);
        }
    }

    protected override void Exit(int event_code, object sender, params object[] event_parameters)
    { }


    protected override void LateUpdate() { }
    protected override void Update() { }

}
