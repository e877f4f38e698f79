/*
 * Charge attack whose melee weapon is enabled from entry. It lasts a duration rolled from the
 * GoblinQueen's pChargeAttackDuration range, then raises ANIMATION_END, which the HFSM maps to
 * Charge Attack End.
 */
using UnityEngine;
using Valrarel;
using Priterix;
using Priterix.Enemy;
using Priterix.MiniBoss;

public class GoblinQueenChargeAttackState : EnemyAttackMeleeState {

  protected override int pAnimation { get { return EnemyAnimationStates.GoblinQueen.sCharge; } }

  float m_duration;

  public override void InitializeState() {
    base.InitializeState();
    // This runs after base.InitializeState, so SecondaryAttackDamage is the stat left in
    // damage_stat_ once initialization ends.
    damage_stat_ = pEnemy.pStatsComponent.FindStat(Priterix.Stat.StatEnum.SecondaryAttackDamage);
  }
  protected override void Enter(int event_code, object sender, params object[] event_parameters) {
    base.Enter(event_code, sender, event_parameters);
    MeleeWeaponEnable();
  }
  protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters) {
    base.BeforeFirstUpdate(event_code, sender, event_parameters);
    m_duration = (pEnemy as GoblinQueen).pChargeAttackDuration.GetRandomFloat();
  }

  protected override void Update() {
    base.Update();
    if (Time.pEnemy.pTime - pEnteringTime >= m_duration) {
      PushEvent((int)EventCode.ANIMATION_END);
    }
  }
}
