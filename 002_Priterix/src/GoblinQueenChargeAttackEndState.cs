/*
 * Plays the charge-end animation and keeps pushing the queen along the direction she faced when
 * the state began. The speed comes from an inspector curve evaluated at the time since Enter. The
 * direction is captured once, in BeforeFirstUpdate, so the slide stays straight even if the target
 * moves.
 */
using UnityEngine;
using ZenraRen;
using Valrarel;
using Priterix;
using Priterix.Enemy;
using Priterix.MiniBoss;

public class GoblinQueenChargeAttackEndState : State {

  private GoblinQueen enemy_;

  [ExposeField]
  private AnimationCurve charge_start_move_curve_;
  private Vector2 direction_;
  private float time_;

  public override void InitializeState() {
    base.InitializeState();
    enemy_ = pGameObjectTransform.GetComponent<GoblinQueen>();
  }

  public override void CheckNotification(object sender, params object[] notification_parameters) {
  }

  protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters) {
    enemy_.pAnimator.Play(EnemyAnimationStates.GoblinQueen.sChargeEnd, 0, 0.0f);
    direction_ = enemy_.pFaceDirectionComponent.pDirectionVector;
  }

  protected override void Enter(int event_code, object sender, params object[] event_parameters) {
    // Reset on every entry so the curve is read again from its first key.
    time_ = 0f;
  }

  protected override void Exit(int event_code, object sender, params object[] event_parameters) {
  }

  protected override void LateUpdate() {
  }

  protected override void Update() {
    time_ += Time.pEnemy.pDeltaTime;
    float move_intensity = charge_start_move_curve_.Evaluate(time_);
    enemy_.pMovementComponent.AddSpeed(move_intensity * direction_, false);
  }

}
