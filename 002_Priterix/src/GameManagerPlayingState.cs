/*
 * Level-play state. On entry it tells the game manager a level started, and on exit it tells the
 * level generator how the scene ended.
 */
using UnityEngine;
using Valrarel.Utilities;
using ZenraRen;
using Valrarel.Messaging;

using Priterix.Managers.King.GameManager;
using Priterix.TimeScale;
using Priterix.GameManager;
using Priterix.LevelGeneration;

public class GameManagerPlayingState : State
{
    public GameManagerPlayingState()
    {
    }

	protected override void Enter(int event_code, object sender, params object[] event_parameters)
	{
        GameManagerComponent.sSingleton.LevelStarted();
	}
				
	protected override void Exit(int event_code, object sender, params object[] event_parameters)
	{
		SceneExitModeEnum exit_mode;

		// Only SCENE_DONE counts as Done; MAIN_MENU, SCENE_FAIL, RUN_FAILED or any other exit code
		// counts as Fail. LevelFinished runs only for Done, but the exit message is sent either
		// way.
		if (event_code == (int)GameManager_EventsEnum.SCENE_DONE)
		{
			exit_mode = SceneExitModeEnum.Done;
		}
		else
		{
			exit_mode = SceneExitModeEnum.Fail;
		}

		if (exit_mode == SceneExitModeEnum.Done)
		{
            GameManagerComponent.sSingleton.LevelFinished();
		}

		Hermes.sSingleton.DeliverMessage(new HermesMessage("LevelGenerator", new object[] { Priterix.ConstValues.Messaging.SceneSetuper.kExitScene, exit_mode }));
	}
}
