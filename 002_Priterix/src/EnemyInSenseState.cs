/*
 * Sets the same targeting as the reach states before the first update: automatic retargeting among
 * currently seekable targets, ordered by AgroedMostNearTargetComparison for this enemy, with
 * nothing excluded.
 */
using UnityEngine;
using Valrarel;
using ZenraRen;
using Priterix;
using Priterix.Enemy;
using Priterix.AI;

public class EnemyInSenseState : State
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
