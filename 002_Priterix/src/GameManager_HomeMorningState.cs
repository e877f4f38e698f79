/*
 * Home sub-state that tells the home manager morning has started and passes on whether it is a
 * special intro.
 */
using UnityEngine;
using ZenraRen;
using Valrarel.Messaging;

using Priterix.GameManager;
using Priterix.Home;

public class GameManager_HomeMorningState : State 
{
	public GameManager_HomeMorningState()
	{
	}
		
	public override void CheckNotification (object sender, params object[] notification_parameters)
	{

	}
			
	protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
	{
	}
	
	protected override void Enter(int event_code, object sender, params object[] event_parameters)
	{
		// The first event parameter must be a bool, or the cast throws. MORNING leads here from
		// Home initial, Day pass, Cutscene and Start screen.
		bool special_intro = (bool)event_parameters[0];
		Hermes.sSingleton.DeliverMessage(new HermesMessage("HomeManager", new object[] { Priterix.ConstValues.Messaging.HomeManager.kHomeMorningStarted, special_intro }));
	}
	
	protected override void Exit(int event_code, object sender, params object[] event_parameters)
	{

	}
			
	protected override void LateUpdate()
	{
			
	}
			
	protected override void Update()
	{

    }
}
