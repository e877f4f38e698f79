/*
 * Plays the boss's pull-out animation on entry and does nothing else. Leaving the state depends on
 * event 11, which the HFSM maps to Move to Target in Phase 1 and to Out of Reach in Phase 2.
 */
using ZenraRen;
using Priterix.Boss.DeadBois;
using Priterix.Enemy;

public class DeadBoisPullOutState : State {

    #region FIELDS:
    private Priterix.Boss.DeadBois.DeadBois enemy_;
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
        // The clip starts on layer 0 at normalized time 0, so entering again replays it from the
        // beginning.
        this.enemy_.pAnimator.Play(EnemyAnimationStates.DeadBois.sPullOut, 0, 0f);
    }

    protected override void Update () {

    }
    
    protected override void LateUpdate () {

    }

    public override void CheckNotification (object sender, params object[] notification_parameters) {

    } 
    #endregion    
}
