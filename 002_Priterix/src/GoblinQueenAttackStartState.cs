/*
 * Melee wind-up variant whose pDisableHit is true and pSetFaceDirectionInUpdate is false.
 */
using UnityEngine;

public class GoblinQueenAttackStartState : EnemyAttackStartState {
  protected override bool pDisableHit { get { return true; } }
  protected override bool pSetFaceDirectionInUpdate { get { return false; } }
}
