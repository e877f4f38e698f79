/*
 * Main phase of the second slide attack, using EnemyAttackMeleeState unchanged.
 */
using UnityEngine;
using Priterix.Enemy;
using Priterix.Boss.DeadBois;

public class DeadBoisSlideAttack02State : EnemyAttackMeleeState
{
	public DeadBoisSlideAttack02State(){}
}
