/*
 * Picks the queen's next action. If the spawner needs no spawn, Enter pushes 46 and the state
 * leaves toward shooting. Otherwise one roll is taken at first update, and each Update pushes 101
 * or 83 from it until a transition fires.
 */
using UnityEngine;
using ZenraRen;
using Valrarel.Utilities;
using Priterix.Enemy;
using Priterix.Utilities;

public class SpiderQueenChooseBehaviorState : State 
{
	[ExposeField]
	EnemySpawnerComponent spawner;

	QueenSpider enemy_;
	float behavior_choose_;


	public override void InitializeState ()
	{
		base.InitializeState ();
		enemy_ = this.pGameObjectTransform.GetComponent<QueenSpider> ();
	}

	protected override void Enter (int event_code, object sender, params object[] event_parameters)
	{
		if(!spawner.CheckNeedToSpawn())
		{
			PushEvent(46, this, null);
		}
	}

	protected override void Exit (int event_code, object sender, params object[] event_parameters)
	{
		
	}

	protected override void BeforeFirstUpdate (int event_code, object sender, params object[] event_parameters)
	{
		
		// Float Random.Range includes both ends: a roll of 0.5 or more, such as 0.73, pushes 101,
		// and one below, such as 0.2, pushes 83.
		behavior_choose_ = Random.Range (0f, 1f);

		enemy_.pAnimator.Play (EnemyAnimationStates.sStand);
	}
	  
	protected override void Update ()
	{
		if (behavior_choose_ >= 0.5f) {
			PushEvent (101, null);
		} else {
			PushEvent (83, null);
		}
	}

	protected override void LateUpdate ()
	{
		
	}

	public override void CheckNotification (object sender, params object[] notification_parameters)
	{
		
	}
}
