/*
 * Main phase of the first slide attack, using EnemyAttackMeleeState unchanged.
 */
using UnityEngine;
using Priterix.Enemy;
using Priterix.Boss.DeadBois;

public class DeadBoisSlideAttack01State : EnemyAttackMeleeState
{
	public DeadBoisSlideAttack01State(){}
}
