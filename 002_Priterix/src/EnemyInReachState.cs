/*
 * Watches an enemy that is in reach of its target and pushes event 87 when it no longer is. Before
 * the first update it sets automatic retargeting among seekable targets, ordered by
 * AgroedMostNearTargetComparison, and rolls a new reach distance. After that, while
 * pTargetReachCheckEnabled is set, it checks at most once per 0.25 of Time.pEnemy.pTime.
 */
using UnityEngine;
using Valrarel;
using ZenraRen;
using Priterix;
using Priterix.Enemy;
using Priterix.AI;

public class EnemyInReachState : State
{
	private EnemyBase  enemy_;
	
	private float  latest_check_time_;
	
	
	public override void  InitializeState()
	{
		base.InitializeState();
		
		enemy_ = pGameObjectTransform.GetComponent<EnemyBase>();
	}
	
	
	protected override void  Enter(int event_code, System.Object sender, params System.Object[] event_parameters)
	{
		
	}
	
	protected override void  Exit(int event_code, System.Object sender, params System.Object[] event_parameters)
	{
		
	}

	protected override void  BeforeFirstUpdate(int event_code, System.Object sender, params System.Object[] event_parameters)
	{
		enemy_.pEnemySenseComponent.SetTargettingMethod(
			EnemySenseComponent.RetargettingMode.Auto,
			delegate(ISeekable target) { return target.GetIsSeekableNow(); },
			SeekManagerComponent.sSingleton.AgroedMostNearTargetComparison(enemy_),
			null // no exclude
			);
		
		// Always generate new distance, as the enemy has moved.
		
		enemy_.GenerateRandomReachDistance();
		
		// A far-negative start time makes the check run on the first update instead of waiting
		// 0.25.
		latest_check_time_ = -999;
	}
		
	protected override void  Update()
	{
		if (enemy_.pTargetReachCheckEnabled && Time.pEnemy.pTime - latest_check_time_ >= 0.25f)
		{
			// Failing either test triggers the event. EnemyOutOfReachState runs the same tests
			// with a screen-Y value of 7 and an interval of 0.08.
			if (enemy_.pEnemySenseComponent.IsTargetReached(enemy_.pCurrentReachDistance) == false
			    // We need Y check to avoid hit detection issues
			    || enemy_.pEnemySenseComponent.IsReachValidInScreenY(7.5f) == false)
			{
				PushEvent(87, null);
			}
			
			latest_check_time_ = Time.pEnemy.pTime;
		}
	}
	
	protected override void  LateUpdate()
	{
		
	}
	
	public override void  CheckNotification(System.Object sender, params System.Object[] notification_parameters)
	{
		
	}
}
