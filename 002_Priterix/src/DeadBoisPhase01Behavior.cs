/*
 * Watches health during Phase 1 and signals the phase change.
 */
using ZenraRen;
using Priterix.Boss.DeadBois;
using Priterix.Enemy;

public class DeadBoisPhase01Behavior : State {

    #region FIELDS:
    private EnemyBase enemy_;
    #endregion

    #region UNITY LIFECYCLE METHODS:
	
    #endregion

    #region PUBLIC METHODS:
    public override void InitializeState() {
	
        base.InitializeState();

        this.enemy_ = this.pGameObjectTransform.GetComponent<EnemyBase>();
    }

    protected override void Enter (int event_code, object sender, params object[] event_parameters) {

    }
    
    protected override void Exit (int event_code, object sender, params object[] event_parameters) {

    }
    
    protected override void BeforeFirstUpdate (int event_code, object sender, params object[] event_parameters) {

    }
    
    protected override void Update () {
        // Pushes 99 on every update while health is at 800 or below. The HFSM maps 99 on Phase 1
        // Behavior to Phase 2 Behavior, so the push repeats only until that transition takes
        // place.
        if (enemy_.pHealthComponent.IsPointEqualOrLess(800)) {
            PushEvent(99, null, new object[] { });
        }
    }
    
    protected override void LateUpdate () {

    }

    public override void CheckNotification (object sender, params object[] notification_parameters) {

    }
    #endregion

}
