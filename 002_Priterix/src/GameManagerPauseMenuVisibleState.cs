/*
 * Menu-region state that keeps the game paused while the pause menu shows. Enter sets the pause
 * state, shows the menu and pauses time, and Exit reverses each of those in the same order.
 */
using UnityEngine;
using Valrarel.Utilities;
using ZenraRen;

using Priterix.UI;
using Priterix.TimeScale;
using Priterix.GameManager;

public class GameManagerPauseMenuVisibleState : State 
{
    private PauseMenuComponent pause_menu_;
    private GameManagerComponent game_state_manager_component_;

	public GameManagerPauseMenuVisibleState()
	{
	}
    /// <summary>
    /// Caches both singletons. Enter uses the cached game manager, so this must run before the
    /// state is first entered.
    /// </summary>
    public override void InitializeState()
    {
        base.InitializeState();

        pause_menu_ = PauseMenuComponent.sSingleton;
        game_state_manager_component_ = GameManagerComponent.sSingleton;
    }
	protected override void Enter(int event_code, object sender, params object[] event_parameters)
	{
        game_state_manager_component_.SetPauseState(true);
        PauseMenuComponent.sSingleton.ShowPauseMenu();
		TimeScaleManagerComponent.sSingleton.PauseGame();
	}

	protected override void Exit(int event_code, object sender, params object[] event_parameters)
	{
        GameManagerComponent.sSingleton.SetPauseState(false);
        PauseMenuComponent.sSingleton.HidePauseMenu();
        TimeScaleManagerComponent.sSingleton.UnpauseGame();
	}
}
