/*
 * Backs the boss away from its selected target for a random time, then pushes 37. Enter records
 * the start time. BeforeFirstUpdate starts the move animation and draws the speed factor and the
 * duration. Each Update moves the boss and checks how long it has been in the state.
 */
using ZenraRen;
using Priterix.Boss.DeadBois;
using UnityEngine;
using Priterix.Enemy;

public class DeadBoisMoveFarFromPlayer : State {

    #region FIELDS:
    private float duration_;
    #endregion

    #region UNITY LIFECYCLE METHODS:
	
    #endregion

    #region PUBLIC METHODS:
    public override void InitializeState() {
	
        base.InitializeState();

        this.pEnemy = this.pGameObjectTransform.GetComponent<Priterix.Boss.DeadBois.DeadBois>();
    }

    protected override void Enter (int event_code, object sender, params object[] event_parameters) {
        this.pEnteringTime = Time.pEnemy.pTime;
    }
    
    protected override void Exit (int event_code, object sender, params object[] event_parameters) {

    }
    
    protected override void BeforeFirstUpdate (int event_code, object sender, params object[] event_parameters) {
        this.pEnemy.pAnimator.Play(EnemyAnimationStates.sMove, 0, 0f);
        this.pEnemy.StoreRandomMoveSpeedFactor();
        this.duration_ = this.pEnemy.pMoveAwayDuration.GetRandomFloat();
    }
    
    protected override void Update () {
        // The boss faces along this target vector but is pushed along its negation, so it retreats
        // while still looking at the target. A zero vector normalizes to zero and adds no speed.
        Vector2 adverse_direction = this.pEnemy.pEnemySenseComponent.GetSelectedTargetVector();

        Vector2 target_dir = adverse_direction.normalized;

        this.pEnemy.pFaceDirectionComponent.SetDirection(target_dir);
        this.pEnemy.pMovementComponent.AddSpeed(-1f * this.pEnemy.GetMoveSpeed() * target_dir, false);

        // Elapsed time is measured on the enemy clock. Once it passes the duration, 37 is pushed
        // on every update until the state is left.
        if (Time.pEnemy.pTime - this.pEnteringTime > duration_) {
            PushEvent(37, null, new object[] { });
        }
    }
    
    protected override void LateUpdate () {

    }

    public override void CheckNotification (object sender, params object[] notification_parameters) {

    }
    #endregion

    #region PRIVATE_METHODS:

    protected Priterix.Boss.DeadBois.DeadBois pEnemy {
        get;
        private set;
    }

    private float pEnteringTime {
        get;
        set;
    }
    #endregion

}
