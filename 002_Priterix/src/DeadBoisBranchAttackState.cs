/*
 * Runs the branch attack with the base melee state's behaviour, with the boss's branch attack weapon.
 */
using ZenraRen;
using Priterix.Boss.DeadBois;
using Priterix.Enemy;
using Priterix.GameManager;

public class DeadBoisBranchAttackState : EnemyAttackMeleeState
{
	public DeadBoisBranchAttackState()
	{ }

	public override void InitializeState()
	{
		base.InitializeState();
		pMeleeWeapon = ((DeadBois)pEnemy).pBranchAttackMeleeWeapon;
	}
}
