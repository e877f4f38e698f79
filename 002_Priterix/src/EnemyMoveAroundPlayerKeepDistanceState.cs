/*
 * Circles the target like its base state while also drifting along the target's movement since
 * entry. Enter stores the target's world position. Each update adds move speed toward the current
 * position minus that stored one, and then the base adds the sideways motion. A target that has
 * not moved gives a zero drift.
 */
using UnityEngine;
using Valrarel;
using ZenraRen;
using Priterix.Effect;
using Priterix.Enemy;

public class EnemyMoveAroundPlayerKeepDistanceState : EnemyMoveAroundPlayerState
{
	private Vector2  initial_player_position_;
	
	public override void  InitializeState()
	{
		base.InitializeState();
	}
	
	protected override void  Enter(int event_code, System.Object sender, params System.Object[] event_parameters)
	{
		base.Enter(event_code, sender, event_parameters);
		
		initial_player_position_ = pEnemy.pEnemySenseComponent.GetSelectedTargetVector() + (Vector2)pEnemy.transform.position;
	}
		
	protected override void  Update()
	{
		Vector2  current_player_position = pEnemy.pEnemySenseComponent.GetSelectedTargetVector() + (Vector2)pEnemy.transform.position;
		
		pEnemy.pMovementComponent.AddSpeed((current_player_position - initial_player_position_).normalized * pEnemy.GetMoveSpeed(), false);
		
		base.Update();
	}
}
