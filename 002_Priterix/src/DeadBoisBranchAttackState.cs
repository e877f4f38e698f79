/*
 * Runs the branch attack with the base melee state's behaviour unchanged.
 */
using ZenraRen;
using Priterix.Boss.DeadBois;
using Priterix.Enemy;
using Priterix.GameManager;

public class DeadBoisBranchAttackState : EnemyAttackMeleeState
{
	public DeadBoisBranchAttackState()
	{ }
}
