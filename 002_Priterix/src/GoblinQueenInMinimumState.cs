/*
 * Keeps the Goblin Queen in its stand-off phase. On entry it makes the enemy retarget on its own
 * to the nearest aggroed seekable target and draws a random minimum distance. It checks once
 * before the first update, and then every quarter second, whether the target is still within that
 * distance. When the target is out of reach it pushes the global target-cooldown-start event and
 * leaves the next move to the state machine's transitions.
 */
using UnityEngine;
using ZenraRen;
using Priterix.AI;
using Priterix.MiniBoss;

public class GoblinQueenInMinimumState : State
{
    private GoblinQueen enemy_ = null;
    /// <summary>
    /// Drawn again from pMinimumDistance on every Enter, so each visit to this state uses its own
    /// radius.
    /// </summary>
    private float target_minimum_distance_ = 0.0f;
    /// <summary>
    /// Enemy-clock time of the last distance check, used to limit Update to one check per 0.25 s.
    /// </summary>
    private float latest_check_time_ = 0.0f;

    public GoblinQueenInMinimumState()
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

        target_minimum_distance_ = enemy_.pMinimumDistance.GetRandomFloat();
    }

    protected override void Exit(int event_code, object sender, params object[] event_parameters)
    {
    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {
        // Checking here, before the first Update, reports a target that is already out of range
        // without waiting for the first timed check.
        if (!enemy_.pEnemySenseComponent.IsTargetReached(target_minimum_distance_))
        {
            PushEvent((int)GoblinQueen.EventCode.SHOULD_NOT_CHARGE_IN_MINIMUM, null);
        }
    }

    protected override void Update()
    {
        if (enemy_.pTargetReachCheckEnabled
            && Time.pEnemy.pTime - latest_check_time_ >= 0.25f)
        {
            if (!enemy_.pEnemySenseComponent.IsTargetReached(target_minimum_distance_))
            {
                PushEvent((int)GoblinQueen.EventCode.SHOULD_NOT_CHARGE_IN_MINIMUM, null);
            }

            latest_check_time_ = Time.pEnemy.pTime;
        }
    }

    protected override void LateUpdate()
    {
    }

    public override void CheckNotification(object sender, params object[] notification_parameters)
    {
    }
}
