/*
 * Spear enemy's attack start: it overrides EnemyAttackStartState to return true for pDisableHit
 * and false for pSetFaceDirectionInUpdate.
 */
using UnityEngine;

using Valrarel;
using ZenraRen;
using Priterix.Weapon;

public class SpearSoldierAttackStartState : EnemyAttackStartState 
{
	protected override bool pDisableHit
	{ 
		get { return true; } 
	}
	protected override bool pSetFaceDirectionInUpdate
	{ 
		get { return false; } 
	}
}
