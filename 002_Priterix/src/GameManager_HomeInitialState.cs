/*
 * Flagged starting state of Home parent. On its first update it records the entry, decides whether
 * to show the start screen and starts loading the home. It then gives the home manager a callback
 * that requests the next home step.
 */
using UnityEngine;
using ZenraRen;
using Valrarel.Messaging;

using Priterix.GameManager;
using Priterix.King;
using Priterix.Home;

public class GameManager_HomeInitialState : State 
{
	public GameManager_HomeInitialState()
	{
	}

	protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
	{
        if(IsActive())
        {
            GameFlowInterface.Scenes.Home.PushEnteringHomeInitialState();
            GameFlowInterface.Scenes.Home.ResetIsBeforeLoadingHomePushed();

            bool show_start_screen;

            // Entering on GAME_MODE always shows the start screen. Any other event, such as
            // MAIN_MENU from Morta menu or Session end, must carry a bool as its first parameter,
            // or the cast throws.
            if(event_code == (int)GameManager_EventsEnum.GAME_MODE)
            {
                show_start_screen = true;
            }
            else
            {
                show_start_screen = (bool)event_parameters[0];
            }

            // Without the start screen, the before-loading-home push happens here. On the
            // start-screen path, Start screen makes the same push on exit.
            if(!show_start_screen)
            {
                GameFlowInterface.Scenes.Home.PushBeforeLoadingHome();
            }

            GameManagerComponent manager = GameManagerComponent.sSingleton;
            manager.HFSMMethod_LoadHome();
            LoadingManagerComponent.sSingleton.StartLoading(false);
            // The lambda captures manager and show_start_screen, and reads pJumpOverSplashScreen
            // and pIsSessionStartedRecently only when invoked. Example: with show_start_screen
            // false and a recently started session, it calls RequestDayPass(EnteringHome);
            // otherwise it calls RequestMorning(true).
            Hermes.sSingleton.DeliverMessage(new HermesMessage("HomeManager", new object[] { Priterix.ConstValues.Messaging.HomeManager.kCallback, (System.Action<HomeManager>)( home_manager =>
                {
                    if(show_start_screen)
                    {
                        if(manager.pJumpOverSplashScreen)
                        {
                            GameFlowInterface.Scenes.Home.RequestStartScreen();
                        }
                        else
                        {
                            GameFlowInterface.Scenes.Home.RequestSplashScreen();
                        }
                    }
                    else
                    {
                        if(manager.pIsSessionStartedRecently)
                        {
                            GameFlowInterface.Scenes.Home.RequestDayPass(DayPassSequenceStateEnum.EnteringHome);
                        }
                        else
                        {
                            GameFlowInterface.Scenes.Home.RequestMorning(true);
                        }
                    }
                })}));
        }
	}

	protected override void Enter (int event_code, object sender, params object[] event_parameters)
	{
        base.Enter(event_code, sender, event_parameters);
	}
	
	protected override void Exit (int event_code, object sender, params object[] event_parameters)
	{
        base.Exit(event_code, sender, event_parameters);
    }
	
	protected override void Update ()
	{
        base.Update();
	}
}
