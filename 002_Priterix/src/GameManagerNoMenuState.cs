/*
 * Idle state of the menu region. Each frame it checks the pause button and asks the game flow to
 * open the pause menu; every other override is empty.
 */
using UnityEngine;
using Valrarel.Utilities;
using ZenraRen;
using Valrarel.Messaging;

using Priterix;
using Priterix.UI;
using Priterix.InputHandling;

public class GameManagerNoMenuState : State 
{	
	public GameManagerNoMenuState()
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
		ButtonWrapper pause_button = InputFoundationComponent.sSingleton.pUIPackage.pPauseButton;
		bool pause_button_pressed = pause_button.pJustPressed;
		
		// All three conditions must hold: PauseMenuComponent allows pausing, the "UICancel"
		// cooldown is not running, and the button was just pressed. The UI pause cooldown is then
		// started before ShowPauseMenu.
		if(PauseMenuComponent.sSingleton.pIsPauseAllowed && !CooldownUtility.CoolingDown("UICancel") && pause_button_pressed)
		{
			CooldownUtility.StartUIPauseCooldown();
			Priterix.GameManager.GameFlowInterface.Scenes.ShowPauseMenu();
		}
	}

	protected override void LateUpdate()
	{

	}

	public override void CheckNotification (object sender, params object[] notification_parameters)
	{

	}
}
