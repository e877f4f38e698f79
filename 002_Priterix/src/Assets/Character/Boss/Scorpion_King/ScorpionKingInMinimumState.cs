/*
 * Watches whether the selected target stays within a minimum distance and pushes an out-of-range
 * event when it does not. Enter switches the sense component to auto retargetting toward the
 * nearest seekable target and draws the distance once per entry. BeforeFirstUpdate checks right
 * away. Update then checks again at most once every 0.25 units of enemy time, and only while the
 * boss's reach check is enabled.
 */
namespace Assets.Character.Boss.Scorpion_King {
public class ScorpionKingInMinimumState : ZenraRen.State {
    const int PLAYER_OUT_OF_MINIMUM_RANGE = 124;
    const float PLAYER_MINIMUM_CHECK_INTERVAL = 0.25f;

    Priterix.Boss.ScorpionKing enemy_;
    float target_minimum_distance_;
    float latest_check_time_;

    public override void InitializeState()
    {
        base.InitializeState();
        enemy_ = pGameObjectTransform.GetComponent<Priterix.Boss.ScorpionKing>();
    }
    
    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
        enemy_.pEnemySenseComponent.SetTargettingMethod(Priterix.EnemySenseComponent.RetargettingMode.Auto,
                                                                target => target.GetIsSeekableNow(),
                                                                Priterix.AI.SeekManagerComponent.sSingleton.MostNearTargetComparison(enemy_.transform),
                                                                null,
                                                                true);
        target_minimum_distance_ = enemy_.pMinimumDistance.GetRandomFloat();

        // A time far in the past lets the first Update pass the interval test at once, e.g. 0.1 -
        // (-999) >= 0.25.
        latest_check_time_ = -999.0f;
    }

    protected override void Exit(int event_code, object sender, params object[] event_parameters) { }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters) {
        if(!enemy_.pEnemySenseComponent.IsTargetReached(target_minimum_distance_)) {
            PushEvent(PLAYER_OUT_OF_MINIMUM_RANGE);
        }
    }

    protected override void Update() {
        if(enemy_.pTargetReachCheckEnabled && Time.pEnemy.pTime - latest_check_time_ >= PLAYER_MINIMUM_CHECK_INTERVAL) {
            if(!enemy_.pEnemySenseComponent.IsTargetReached(target_minimum_distance_))
            {
                PushEvent(PLAYER_OUT_OF_MINIMUM_RANGE);
            }
            // The timestamp moves forward even when the target is in range, so checks never run
            // more often than the interval.
            latest_check_time_ = Time.pEnemy.pTime;
        }
    }

    protected override void LateUpdate() { }

    public override void CheckNotification(System.Object sender, params System.Object[] notification_parameters) {}
}
}
