/*
 * Chooses between charging and running up. On entry it retargets to the nearest aggroed seekable
 * and draws a random minimum distance. Before the first update it pushes SHOULD_CHARGE if the
 * target lies within that distance plus charge_offset_, and SHOULD_RUN_UP otherwise.
 */
using ZenraRen;
using Priterix.AI;
using Priterix.MiniBoss;
using UnityEngine;

public class GoblinQueenShouldChargeState : State
{
    private GoblinQueen enemy_ = null;
    private float distance_ = 0f;

    [ExposeField] float charge_offset_;

    public GoblinQueenShouldChargeState()
        : base()
    { }

    public override void InitializeState()
    {
        base.InitializeState();
        enemy_ = pGameObjectTransform.GetComponent<GoblinQueen>();
    }

    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
        enemy_.pEnemySenseComponent.SetTargettingMethod(
            Priterix.EnemySenseComponent.RetargettingMode.Auto, (target) => { return target.GetIsSeekableNow(); },
            Priterix.AI.SeekManagerComponent.sSingleton.AgroedMostNearTargetComparison(enemy_), null, true);

        distance_ = enemy_.pMinimumDistance.GetRandomFloat();
    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {
        // Example: a distance of 4 and a charge_offset_ of 2 make any target within 6 units a
        // charge.
        if (!enemy_.pEnemySenseComponent.IsTargetReached(distance_ + charge_offset_))
        {
            PushEvent((int)GoblinQueen.EventCode.TO_MINIMAL, null);
        }
        else
        {
            PushEvent((int)GoblinQueen.EventCode.CHARGE, null);
        }
    }
}
