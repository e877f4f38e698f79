/*
 * On first update, pushes the dig event when a chance roll with the exposed dig probability
 * succeeds, and the shoot event otherwise.
 */
using UnityEngine;
using Valrarel.Utilities;
using Valrarel.Data;
using Priterix.Stat;
using Priterix.Enemy;

public class ScorpionKingShootOrDiggBehaviorChooseState : ZenraRen.State
{
    const int DIG_CHOOSED = 101;
    const int SHOOT_CHOOSED = 102;

    [ZenraRen.ExposeField]
    float  dig_probability_;
    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters) {
        if(RandomUtility.TryChance(dig_probability_)) {
            PushEvent(DIG_CHOOSED, null, null);
        }
        else {
            PushEvent(SHOOT_CHOOSED, null, null);
        }
    }
}
