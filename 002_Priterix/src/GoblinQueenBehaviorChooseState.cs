/*
 * Decides between charging and chasing. BeforeFirstUpdate rolls a number, and each Update turns
 * that same number into SHOULD_CHARGE or SHOULD_NOT_CHARGE. The HFSM sends the first to Should
 * Charge and the second into the chase-and-melee branch.
 */
using UnityEngine;
using Valrarel;
using ZenraRen;
using Priterix.Enemy;
using Priterix.MiniBoss;
using Priterix.Weapon;

public class GoblinQueenBehaviorChooseState : State {

  private GoblinQueen enemy_;
  private float behavior_choose_;
  [ExposeField]
  private float charge_probality_;

  public override void InitializeState() {
    base.InitializeState();
    enemy_ = pGameObjectTransform.GetComponent<GoblinQueen>();
  }

  public override void CheckNotification(object sender, params object[] notification_parameters) {
  }

  protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters) {
    behavior_choose_ = UnityEngine.Random.Range(0.0f, 1.0f);
  }

  protected override void Enter(int event_code, object sender, params object[] event_parameters) {
  }

  protected override void Exit(int event_code, object sender, params object[] event_parameters) {
  }

  protected override void LateUpdate() {
  }

  protected override void Update() {
    // charge_probality_ is the chance to charge. With 0.3 the threshold is 0.7, so a roll of 0.82
    // charges and 0.5 does not. A value of 1 or more charges on every roll.
    if (behavior_choose_ >= 1.0f - charge_probality_) {
      PushEvent((int)GoblinQueen.EventCode.SHOULD_CHARGE);
    }
    else {
      PushEvent((int)GoblinQueen.EventCode.SHOULD_NOT_CHARGE);
    }

  }

}
