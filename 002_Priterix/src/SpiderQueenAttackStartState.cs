/*
 * Queen spider's shoot wind-up: the shared start state with hits left enabled and facing updated
 * every frame.
 */
using Valrarel;
using Valrarel.Utilities;
using ZenraRen;
using UnityEngine;
using UnityEngine.Events;
using Priterix.Enemy;
using Priterix.Stat;
using Priterix.Effect;
using Priterix.Weapon;
using Priterix;

public class SpiderQueenAttackStartState : EnemyAttackStartState
{
	protected override bool pDisableHit {
		get {return false;}
	}
	protected override bool pSetFaceDirectionInUpdate {
		get {return true;}
	}
}
