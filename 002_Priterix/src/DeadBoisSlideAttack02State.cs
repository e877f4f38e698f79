/*
 * Main phase of the second slide attack, using EnemyAttackMeleeState with the boss's slide attack weapon.
 */
using UnityEngine;
using Priterix.Enemy;
using Priterix.Boss.DeadBois;

public class DeadBoisSlideAttack02State : EnemyAttackMeleeState
{
	public DeadBoisSlideAttack02State(){}

	public override void InitializeState()
	{
		base.InitializeState();
		pMeleeWeapon = ((DeadBois)pEnemy).pSlideAttackMeleeWeapon;
	}
}
