/*
 * On entry, pushes the shoot event while the boss holds fewer eggs than the exposed minimum, and
 * the egg-thrown event otherwise. E.g. a minimum of 3 with 2 eggs chooses shooting.
 */
using UnityEngine;
using Priterix;
using Priterix.Enemy;

public class ScorpionKingShouldDiggState : ZenraRen.State
{
    const int SHOOT_CHOOSED = 125;
    const int POISON_EGG_THROWED = 83;

    [ZenraRen.ExposeField]
    int minimum_egg_;

    Priterix.Boss.ScorpionKing enemy_;

    public override void InitializeState() {
        base.InitializeState();
        enemy_ = pGameObjectTransform.GetComponent<Priterix.Boss.ScorpionKing>();
    }

    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
        if(enemy_.eggs_.Count < minimum_egg_) {
            PushEvent(SHOOT_CHOOSED);
        }
        else {
            PushEvent(POISON_EGG_THROWED);
        }
    }
}
