/*
 * Picks the worm's follow-up after an attack. It rolls once in [-1, 1] at first update, then each
 * Update pushes 101 when the roll is zero or above and 102 when it is below. For example, 0.4
 * pushes 101 and -0.3 pushes 102, giving roughly even odds.
 */
using UnityEngine;
using ZenraRen;

public class SpitterWormAfterAttckState : State {
	float behavior_choose_;

	public override void InitializeState ()
	{
		base.InitializeState ();
	}

	public override void CheckNotification (object sender, params object[] notification_parameters)
	{
		
	}

	protected override void BeforeFirstUpdate (int event_code, object sender, params object[] event_parameters)
	{
		behavior_choose_ = Random.Range (-1f, 1f);
	}

	protected override void Enter (int event_code, object sender, params object[] event_parameters)
	{
	}

	protected override void Exit (int event_code, object sender, params object[] event_parameters)
	{
	}

	protected override void LateUpdate ()
	{
	}

	protected override void Update ()
	{
		if (behavior_choose_ >= 0.0f) {
			PushEvent (101, null);
		} else {
			PushEvent (102, null);		
		}
	}

}
