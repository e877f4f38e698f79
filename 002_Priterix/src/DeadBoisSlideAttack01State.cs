/*
 * Main phase of the first slide attack, using EnemyAttackMeleeState with the boss's slide attack weapon.
 */
using UnityEngine;
using Priterix.Enemy;
using Priterix.Boss.DeadBois;

public class DeadBoisSlideAttack01State : EnemyAttackMeleeState
{
	public DeadBoisSlideAttack01State(){}

	public override void InitializeState()
	{
		base.InitializeState();
		pMeleeWeapon = ((DeadBois)pEnemy).pSlideAttackMeleeWeapon;
	}
}
