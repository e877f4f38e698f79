/*
 * Base for enemy jump states. It points JumpState's transform, body and movement component at the
 * EnemyBase that InitializeState finds on this object, so these properties work only after
 * InitializeState has run.
 */
using UnityEngine;
using Valrarel;
using ZenraRen;
using Priterix;
using Priterix.Effect;
using Priterix.Enemy;

public abstract class EnemyJumpState : JumpState
{
	protected EnemyBase  enemy { get; private set; }
	
	protected override Transform  transform { get { return enemy.pTransform; } }
	
	protected override Transform  body { get { return enemy.pBody; } }
	
	protected override MovementComponent  movementComponent { get { return enemy.pMovementComponent; } }
	
	
	public override void  InitializeState()
	{
		base.InitializeState();
		
		enemy = pGameObjectTransform.GetComponent<EnemyBase>();
	}
}
