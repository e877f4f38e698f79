/*
 * Decides, while the boss is in reach, which attack family to signal and when the target has left
 * its reach. On every update it pushes 103 or 104 according to the reach distance. At most once
 * every 0.25 s of enemy time, it pushes 87 if the target is no longer reached.
 */
using ZenraRen;
using Priterix.AI;
using Priterix.Boss.DeadBois;

public class DeadBoisInReachState : State {

    #region FIELDS:
    private Priterix.Boss.DeadBois.DeadBois enemy_;

    /// <summary>
    /// Enemy-clock time of the last range check. It is set on each first update, so the first check
    /// waits 0.25 s.
    /// </summary>
    private float latest_check_time_;

    #endregion

    #region UNITY LIFECYCLE METHODS:
    public override void InitializeState() {
		base.InitializeState();

        this.enemy_ = this.pGameObjectTransform.GetComponent<Priterix.Boss.DeadBois.DeadBois>();
    }

    protected override void Enter (int event_code, object sender, params object[] event_parameters) {
    }
    
    protected override void Exit (int event_code, object sender, params object[] event_parameters) {

    }
    
    protected override void BeforeFirstUpdate (int event_code, object sender, params object[] event_parameters) {
        this.enemy_.pEnemySenseComponent.SetTargettingMethod(
            Priterix.EnemySenseComponent.RetargettingMode.Auto,
            (target => target.GetIsSeekableNow()), 
            Priterix.AI.SeekManagerComponent.sSingleton.AgroedMostNearTargetComparison(this.enemy_),
            null,
            true
        );
        // A new reach distance is drawn on each entry, so the split at 4 in Update can come out
        // differently between visits.
        this.enemy_.GenerateRandomReachDistance();
        this.latest_check_time_ = Time.pEnemy.pTime;
    }

    protected override void Update () {
        if (this.enemy_.pCurrentReachDistance >= 4f) {
            PushEvent(104, null, new object[] { });
        } else {
            PushEvent(103, null, new object[] { });
        }

        // For example, with the last check at 10.0, updates at 10.1 and 10.2 skip the check. An
        // update at 10.26 runs it and resets the time, whether or not 87 is pushed.
        if (this.enemy_.pTargetReachCheckEnabled && (Time.pEnemy.pTime - this.latest_check_time_) >= 0.25f) {
            if (!this.enemy_.pEnemySenseComponent.IsTargetReached(this.enemy_.pCurrentReachDistance)) {
                PushEvent(87, null, new object[] { });
            }
            this.latest_check_time_ = Time.pEnemy.pTime;
        }
    }
    
    protected override void LateUpdate () {

    }

    public override void CheckNotification (object sender, params object[] notification_parameters) {

    } 
        
    #endregion
}
