/*
 * Uses EnemyAttackMeleeState unchanged. ScorpionHFSM uses it for the Normal Attack state in every
 * phase.
 */
using UnityEngine;
using ZenraRen;
using Priterix.Enemy;

public class ScorpionNormalAttackState : EnemyAttackMeleeState
{
}
