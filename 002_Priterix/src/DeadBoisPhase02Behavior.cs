/*
 * Watches health during Phase 2 and signals when it reaches 400.
 */
using ZenraRen;
using Priterix.Boss.DeadBois;
using Priterix.Enemy;

public class DeadBoisPhase02Behavior : State {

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
        // The check runs on every update, so 100 is pushed again each frame for as long as health
        // stays at or below 400 and this state is active.
        if (enemy_.pHealthComponent.IsPointEqualOrLess(400)) {
            PushEvent(100, null, new object[] { });
        }
    }
    
    protected override void LateUpdate () {

    }

    public override void CheckNotification (object sender, params object[] notification_parameters) {

    }
    #endregion

}
