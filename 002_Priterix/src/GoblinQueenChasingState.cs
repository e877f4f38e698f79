/*
 * Times the chase toward melee range. It rolls a duration from chasing_time_, and once that much
 * Time.pEnemy time has passed since Enter it raises CHARGE. The HFSM maps CHARGE to Should Charge,
 * while the children Out of Minimum and In Minimum run underneath this state.
 */
using UnityEngine;
using Valrarel;
using ZenraRen;
using Priterix.Enemy;
using Priterix.MiniBoss;

internal class GoblinQueenChasingState : State {

  [ExposeField]
  private RangeValue chasing_time_;

  private float pEnteringTime { get; set; }

  private float duration_;
  public override void CheckNotification(object sender, params object[] notification_parameters) {
  }

  protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters) {
    duration_ = chasing_time_.GetRandomFloat();
  }

  protected override void Enter(int event_code, object sender, params object[] event_parameters) {
    pEnteringTime = Time.pEnemy.pTime;
  }

  protected override void Exit(int event_code, object sender, params object[] event_parameters) {
  }

  protected override void LateUpdate() {
  }

  protected override void Update() {
    // Example: a roll of 2.5 with entry at 4.0 raises CHARGE on every Update from 6.5 on.
    if (Time.pEnemy.pTime - pEnteringTime >= duration_) {
      PushEvent((int)GoblinQueen.EventCode.CHARGE);
    }
  }

}
