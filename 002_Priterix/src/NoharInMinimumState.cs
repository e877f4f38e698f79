/*
 * Keeps the boss in place while its chosen target stays within a randomly picked stopping
 * distance, and pushes TOO_FAR once it drifts out. Enter fixes the target and the distance,
 * BeforeFirstUpdate checks once at once, and Update checks again on a quarter-second timer.
 */
using ZenraRen;
using Valrarel.Data;
using Priterix;
using Priterix.AI;

public class NoharInMinimumState : State
{
    private Nohar enemy_;
    /// <summary>
    /// Picked again on every Enter from pMinimumDistance, so each visit may use a different range.
    /// </summary>
    private float target_minimum_distance_;
    private float latest_check_time_;

    public NoharInMinimumState() : base() {}

    public override void InitializeState()
    {
        base.InitializeState();
        enemy_ = pGameObjectTransform.GetComponent<Nohar>();
    }

    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
        // Auto retargeting keeps only targets that report themselves seekable now, and prefers the
        // one nearest the boss.
        enemy_.pEnemySenseComponent.SetTargettingMethod(
            EnemySenseComponent.RetargettingMode.Auto,
            (ISeekable target) =>
            {
                return target.GetIsSeekableNow();
            }, SeekManagerComponent.sSingleton.MostNearTargetComparison(enemy_.transform));
        target_minimum_distance_ = enemy_.pMinimumDistance.GetRandomFloat();
        // A far-past time, so the first throttled check in Update is due at once.
        latest_check_time_ = -999f;
    }

    protected override void Exit(int event_code, object sender, params object[] event_parameters)
    {
    
    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {
        if (enemy_.pEnemySenseComponent.IsTargetReached(target_minimum_distance_) == false)
        {
            PushEvent((int)Priterix_EventsEnum.TOO_FAR, null);
        }
    }

    protected override void Update()
    {
        // Checks at most every 0.25 s of enemy time; with pTargetReachCheckEnabled false the state
        // never leaves on its own.
        if (enemy_.pTargetReachCheckEnabled == true && Time.pEnemy.pTime - latest_check_time_ >= 0.25f)
        {
            if (enemy_.pEnemySenseComponent.IsTargetReached(target_minimum_distance_) == false)
            {
                PushEvent((int)Priterix_EventsEnum.TOO_FAR, null);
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
