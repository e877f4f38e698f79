/*
 * Charge wind-up that runs the base attack-start logic, then re-aims at the selected target every
 * Update. It adds speed toward the target, scaled by a curve evaluated at the time since Enter.
 */
using UnityEngine;
using Valrarel;
using Priterix;
using Priterix.Enemy;
using Priterix.MiniBoss;
using ZenraRen;

public class GoblinQueenChargeAttackStartState : EnemyAttackStartState {
  [ExposeField]
  private AnimationCurve charge_start_move_curve_;
  private Vector2 direction_;

  private float time_;

  protected override void Enter(int event_code, object sender, params object[] event_parameters) {
    base.Enter(event_code, sender, event_parameters);
    time_ = 0f;
  }
  protected override int pAnimation { get { return EnemyAnimationStates.GoblinQueen.sChargeStart; } }
  protected override bool pDisableHit { get { return true; } }
  protected override bool pSetFaceDirectionInUpdate { get { return true; } }

  protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters) {
    base.BeforeFirstUpdate(event_code, sender, event_parameters);
    direction_ = pEnemy.pEnemySenseComponent.GetSelectedTargetVector().normalized;
  }

  protected override void Update() {
    base.Update();
    // Speed is the unit vector toward the target times the curve value. A value of 3 with the
    // target straight to the right adds (3, 0). A zero target vector normalizes to zero and adds
    // nothing.
    direction_ = pEnemy.pEnemySenseComponent.GetSelectedTargetVector().normalized;
    time_ += Time.pEnemy.pDeltaTime;

    float move_intensity = charge_start_move_curve_.Evaluate(time_);
    pEnemy.pMovementComponent.AddSpeed(move_intensity * direction_, false);
  }
}
