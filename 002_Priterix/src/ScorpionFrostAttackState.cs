/*
 * Uses EnemyAttackMeleeState unchanged. ScorpionHFSM registers it as the Frost Attack state in
 * phases 1 and 3.
 */
using UnityEngine;
using ZenraRen;

public class ScorpionFrostAttackState : EnemyAttackMeleeState
{
}
