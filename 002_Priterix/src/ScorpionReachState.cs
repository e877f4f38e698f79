/*
 * Runs while the boss closes on its target. On first update it sets the sense component to
 * retarget automatically, keeping only targets that are seekable now and ranking them with
 * SeekManagerComponent's AgroedMostNearTargetComparison. It then rolls a new reach distance on the
 * ScorpionKing. Each frame it reports whether that distance is long or short range. At most every
 * 0.25 seconds it checks whether the target is in reach and raises TARGET_NOT_REACHED when it is
 * not.
 */
using ZenraRen;
using Priterix.AI;

public class ScorpionReachState : State
{
    Priterix.Boss.ScorpionKing enemy_;
    /// <summary>
    /// Enemy-clock time of the last reach check. It is reset on first update and after each check.
    /// </summary>
    float latest_check_time_;
    public ScorpionReachState() : base() { }

    public override void InitializeState()
    {
        base.InitializeState();

        enemy_ = pGameObjectTransform.GetComponent<Priterix.Boss.ScorpionKing>();
    }

    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
     
    }

    protected override void Exit(int event_code, object sender, params object[] event_parameters)
    {
    
    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {
        enemy_.pEnemySenseComponent.SetTargettingMethod(Priterix.EnemySenseComponent.RetargettingMode.Auto, 
            (target) => target.GetIsSeekableNow(),
            SeekManagerComponent.sSingleton.AgroedMostNearTargetComparison(enemy_), 
            null, true);

        enemy_.GenerateRandomReachDistance();
        latest_check_time_ = Time.pEnemy.pTime;
    }

    protected override void Update()
    {
        // Example: a reach distance of 5 raises LongRangeReachedReach, and 3.9 raises
        // ShortRangeReachedReach. One of the two is pushed on every frame.
        if (enemy_.pCurrentReachDistance >= 4f)
        {
            PushEvent((int)Priterix_EventsEnum.LongRangeReachedReach, null);
        }
        else
        {
            PushEvent((int)Priterix_EventsEnum.ShortRangeReachedReach, null);
        }

        // This throttles the check: with checks at 1.00 s, a frame at 1.20 s skips it and a frame
        // at 1.26 s runs it.
        if (enemy_.pTargetReachCheckEnabled && (Time.pEnemy.pTime - latest_check_time_) >= 0.25f)
        {
            if (!enemy_.pEnemySenseComponent.IsTargetReached(enemy_.pCurrentReachDistance))
            {
                PushEvent((int)Priterix_EventsEnum.TARGET_NOT_REACHED, null);
            }

            // Only a frame that ran the check moves the timer, so skipped frames do not postpone
            // the next check.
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
