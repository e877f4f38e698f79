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

/// <summary>
/// Worm's attack wind-up: the shared start state with hits left enabled and no per-update facing.
/// </summary>
public class SpitterWormAttackStartState : EnemyAttackStartState
{
	protected override bool pDisableHit {
		get {return false;}
	}
	protected override bool pSetFaceDirectionInUpdate {
		get {return false;}
	}
}
