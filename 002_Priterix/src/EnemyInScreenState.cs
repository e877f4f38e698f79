/*
 * Before its first update, switches the enemy's sense component to automatic retargeting. Only
 * targets that are seekable now are kept, they are ordered with SeekManagerComponent's
 * AgroedMostNearTargetComparison for this enemy, and none are excluded.
 */
using UnityEngine;
using Valrarel;
using ZenraRen;
using Priterix;
using Priterix.Enemy;
using Priterix.AI;

public class EnemyInScreenState : State
{
	private EnemyBase  enemy_;
	
	
	public override void  InitializeState()
	{
		base.InitializeState();
		
		enemy_ = pGameObjectTransform.GetComponent<EnemyBase>();
	}
	
	
	protected override void  BeforeFirstUpdate(int event_code, System.Object sender, params System.Object[] event_parameters)
	{
		enemy_.pEnemySenseComponent.SetTargettingMethod(
			EnemySenseComponent.RetargettingMode.Auto,
			delegate(ISeekable target) { return target.GetIsSeekableNow(); },
			SeekManagerComponent.sSingleton.AgroedMostNearTargetComparison(enemy_),
			null // no exclude
			);
	}
}
