/*
 * Routes the boss to a melee event only while its melee flag is clear, and to the shoot event
 * otherwise. The decision is made once, on first update. ScorpionKingMoveToPlayerState clears that
 * flag each time it begins an approach, and this state only reads it.
 */
using UnityEngine;
using Priterix;
using Priterix.Enemy;

public class ScorpionKingShouldMeleeState : ZenraRen.State
{
    const int EVENT_PLAYER_IN_MINIMUM_RANGE = 83;
    const int SHOOT_CHOOSED = 125;

    Priterix.Boss.ScorpionKing enemy_;

    public override void InitializeState() {
        base.InitializeState();

        enemy_ = pGameObjectTransform.GetComponent<Priterix.Boss.ScorpionKing>();

    }

    public override void CheckNotification(System.Object sender, params System.Object[] notification_parameters) {}

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {

        if (!enemy_.melee_atacked_) {
            PushEvent(EVENT_PLAYER_IN_MINIMUM_RANGE);
        }
        else {
            PushEvent(SHOOT_CHOOSED);
        }
    }

    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    { }

    protected override void Exit(int event_code, object sender, params object[] event_parameters)
    { }

    protected override void LateUpdate() { }

    protected override void Update() { }
}
