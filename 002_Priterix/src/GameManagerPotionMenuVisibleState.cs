/*
 * A state whose overrides are all empty, so entering, updating, notifying or leaving it does
 * nothing beyond what State itself does.
 */
using UnityEngine;
using Valrarel.Utilities;
using ZenraRen;

public class GameManagerPotionMenuVisibleState : State 
{	
	public GameManagerPotionMenuVisibleState()
	{
	}
		
	protected override void Enter(int event_code, object sender, params object[] event_parameters)
	{

	}

	protected override void Exit(int event_code, object sender, params object[] event_parameters)
	{

	}

	protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
	{
		
	}

	protected override void Update()
	{

	}

	protected override void LateUpdate()
	{

	}

	public override void CheckNotification (object sender, params object[] notification_parameters)
	{

	}
}
