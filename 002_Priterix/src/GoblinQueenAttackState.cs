/*
 * Melee attack state that sets melee_atacked_ on its GoblinQueen each time it exits, after the
 * base exit has run.
 */
using UnityEngine;
using Priterix;
using Priterix.MiniBoss;

public class GoblinQueenAttackState : EnemyAttackMeleeState {
  protected override void Exit(int event_code, object sender, params object[] event_parameters) {
    base.Exit(event_code, sender, event_parameters);
    (pEnemy as GoblinQueen).melee_atacked_ = true;
  }
}
