/*
 * Chase phase of the Nohar with a random length. On entry it stores the enemy clock time, before
 * the first update it draws a duration from chasing_time_, and on each update it pushes
 * RANGE_READY (the event its transition to the ray check waits for) once that duration has passed.
 */
using UnityEngine;
using Priterix.Enemy;
using Valrarel;
using ZenraRen;

internal class NoharChassingState : State
{
	[ExposeField]
	RangeValue chasing_time_;
	
	float duration_;

	public NoharChassingState(){}


	private float pEnteringTime
	{
		get;
		set;
	}

	public override void CheckNotification (object sender, params object[] notification_parameters)
	{

	}
	
	protected override void BeforeFirstUpdate (int event_code, object sender, params object[] event_parameters)
	{
		duration_ = chasing_time_.GetRandomFloat();
	}
	
	protected override void Enter (int event_code, object sender, params object[] event_parameters)
	{
		pEnteringTime = Time.pEnemy.pTime;
	}
	
	protected override void Exit (int event_code, object sender, params object[] event_parameters)
	{
	}
	
	protected override void LateUpdate ()
	{
	}
	
	protected override void Update ()
	{
		// Entry at 8.0 with a drawn duration of 2.5 ends the chase from 10.5 on, and the event
		// repeats on every update until the state is left.
		if(Time.pEnemy.pTime-pEnteringTime>= duration_)
		{
			PushEvent((int)Priterix_EventsEnum.RANGE_READY);
		}
	}
}
