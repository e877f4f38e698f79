/*
 * Keeps the queen standing for attack_delay_ seconds after a melee attack. Enter stamps the
 * Time.pEnemy clock, and Update raises ANIMATION_END once that much time has passed; the HFSM
 * routes that event to Behavior Choose.
 */
using UnityEngine;
using ZenraRen;
using Valrarel;
using Priterix.Enemy;
using Priterix.MiniBoss;

public class GoblinQueenAttackDelayState : State {

  private GoblinQueen enemy_;

  private float pEnteringTime { get; set; }
  [ExposeField]
  private float attack_delay_;

  public override void InitializeState() {
    base.InitializeState();
    enemy_ = pGameObjectTransform.GetComponent<GoblinQueen>();
  }

  public override void CheckNotification(object sender, params object[] notification_parameters) {
  }

  protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters) {
    enemy_.pAnimator.Play(EnemyAnimationStates.sStand, 0, 0.0f);
  }

  protected override void Enter(int event_code, object sender, params object[] event_parameters) {
    pEnteringTime = Time.pEnemy.pTime;
  }

  protected override void Exit(int event_code, object sender, params object[] event_parameters) {
  }

  protected override void LateUpdate() {
  }

  protected override void Update() {
    // Example: with a delay of 0.5 and entry at 10.0, the event fires on every Update from 10.5
    // on. A zero delay fires on the first Update.
    if (Time.pEnemy.pTime - pEnteringTime >= attack_delay_) {
      PushEvent((int)EventCode.ANIMATION_END);
    }
  }

}
