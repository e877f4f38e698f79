/*
 * Loads the level scene, with the work split by the entry event. GAME_MODE loads the active scene
 * package in Enter behind a loading screen. EDITOR_MODE starts a run and loads in
 * BeforeFirstUpdate. Both paths pass OnSceneSetupDone as the completion callback, and Exit ends
 * loading whatever the entry event was.
 */
using UnityEngine;
using Valrarel.Utilities;
using ZenraRen;
using Valrarel.Messaging;

using Priterix.Managers.King.GameManager;
using Priterix.TimeScale;
using Priterix.King;
using Priterix.GameManager;
using Priterix.LevelGeneration;

public class GameManager_LevelLoadingState : State
{
	public GameManager_LevelLoadingState()
	{
	}
			
	protected override void Enter(int event_code, object sender, params object[] event_parameters)
	{
		if (event_code == (int)GameManager_EventsEnum.GAME_MODE)
		{
			// For GAME_MODE the first event parameter must be a bool. An event other than
			// GAME_MODE or EDITOR_MODE loads nothing in either method.
			bool keep_players = (bool)event_parameters[0];
			LoadingManagerComponent.sSingleton.StartLoading(true);
			LoadLevelScene(GameManagerComponent.sSingleton.pActiveScenePackage, keep_players);
		}
	}

    private void OnSceneSetupDone()
    {
        GameFlowInterface.HFSMCALL_Push_LevelLoaded();
    }

    protected override void Exit(int event_code, object sender, params object[] event_parameters)
	{
        LoadingManagerComponent.sSingleton.FinishLoading();
    }

	protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
	{
		if (event_code == (int)GameManager_EventsEnum.EDITOR_MODE)
		{
            GameManagerComponent.sSingleton.RunStarted();
            // EDITOR_MODE passes a null package and the flags false and true. The GAME_MODE path
            // passes the active package, true and keep_players.
            GameManagerComponent.sSingleton.HFSMMethod_LoadScene(null, false, true, new SceneSetupDelegate(OnSceneSetupDone));
		}
	}

	private void LoadLevelScene(ScenePackage level_package, bool keep_players)
	{
        GameManagerComponent.sSingleton.HFSMMethod_LoadScene(level_package, true, keep_players, new SceneSetupDelegate(OnSceneSetupDone));
    }
}
