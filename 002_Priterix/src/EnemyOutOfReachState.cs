/*
 * Waits for the enemy to come within reach of its target and pushes event 39 when it does. Before
 * the first update it sets automatic retargeting among seekable targets, ordered by
 * AgroedMostNearTargetComparison, and rolls a new reach distance. While pTargetReachCheckEnabled
 * is on, it checks once per 0.08 of Time.pEnemy.pTime.
 */
using UnityEngine;
using Valrarel;
using ZenraRen;
using Priterix;
using Priterix.Enemy;
using Priterix.AI;

public class EnemyOutOfReachState : State
{
	public EnemyBase  pEnemy { get; private set; }
	
	private  float  latest_check_time_;
	
	
	public override void  InitializeState()
	{
		base.InitializeState();
		
		pEnemy = pGameObjectTransform.GetComponent<EnemyBase>();
	}
	
	
	protected override void  Enter(int event_code, System.Object sender, params System.Object[] event_parameters)
	{
		
	}
	
	protected override void  Exit(int event_code, System.Object sender, params System.Object[] event_parameters)
	{
		
	}

	protected override void  BeforeFirstUpdate(int event_code, System.Object sender, params System.Object[] event_parameters)
	{
		pEnemy.pEnemySenseComponent.SetTargettingMethod(
			EnemySenseComponent.RetargettingMode.Auto,
			delegate(ISeekable target) { return target.GetIsSeekableNow(); },
			SeekManagerComponent.sSingleton.AgroedMostNearTargetComparison(pEnemy),
			null // no exclude
			);
		
		pEnemy.GenerateRandomReachDistance();
		
		// Starting far in the past forces a check on the first update.
		latest_check_time_ = -999;
	}
		
	protected override void  Update()
	{
		if (pEnemy.pTargetReachCheckEnabled && Time.pEnemy.pTime - latest_check_time_ >= 0.08f)
		{
			// Both tests must pass: the target within pCurrentReachDistance, and the screen-Y
			// check with 7.
			if (pEnemy.pEnemySenseComponent.IsTargetReached(pEnemy.pCurrentReachDistance)
			    // We need Y check to avoid hit detection issues
			    && pEnemy.pEnemySenseComponent.IsReachValidInScreenY(7f))
			{
				PushEvent(39, null);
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
