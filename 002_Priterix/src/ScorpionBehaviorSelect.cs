/*
 * Makes a random two-way choice. It rolls a value once before the first update, and every update
 * then pushes event 101 if the value is zero or above, or 102 otherwise.
 */
using UnityEngine;
using ZenraRen;
using System;

public class ScorpionBehaviorSelect : State
{
	float behavior_choose_;
	
	public override void InitializeState()
	{
		base.InitializeState();
	}
	
	protected override void Enter(int event_code, object sender,
		params object[] event_parameters)
	{
	}


	protected override void Exit(int event_code, object sender,
		params object[] event_parameters)
	{
	}


	protected override void BeforeFirstUpdate(int event_code, object sender,
		params object[] event_parameters)
	{
		// UnityEngine.Random.Range on floats includes both ends, so the roll falls in [-1, 1]. A
		// roll of exactly 0 takes the 101 branch.
		behavior_choose_ = UnityEngine.Random.Range(-1.0f, 1f);
	}


	protected override void Update()
	{
		if (behavior_choose_ >= 0)
		{
			PushEvent(101);
		}
		else
		{
			PushEvent(102);
		}
	}


	protected override void LateUpdate()
	{
	}


	public override void CheckNotification(object sender,
		params object[] notification_parameters)
	{
	}
}
