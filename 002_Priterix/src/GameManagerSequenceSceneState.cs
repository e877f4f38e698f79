/*
 * Loads a custom scene passed as the first event parameter. On exit it always tells the level
 * generator that the scene ended as Done.
 */
using UnityEngine;
using Valrarel.Utilities;
using ZenraRen;
using Valrarel.Messaging;

using Priterix;
using Priterix.Managers.King.GameManager;
using Priterix.GameManager;
using Priterix.LevelGeneration;

public class GameManagerSequenceSceneState : State 
{
    private GameManagerComponent game_state_manager_;

	public GameManagerSequenceSceneState()
	{
	}
    public override void InitializeState()
    {
        base.InitializeState();

        game_state_manager_ = GameManagerComponent.sSingleton;
    }
		
	public override void CheckNotification (object sender, params object[] notification_parameters)
	{

	}
			
	protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
	{
        // The as cast gives null when the parameter is not SceneData, and a missing parameter
        // throws. game_state_manager_ is null unless InitializeState has already run.
        game_state_manager_.HFSMMethod_LoadCustomScene(event_parameters[0] as SceneData);
	}
	
	protected override void Enter(int event_code, object sender, params object[] event_parameters)
	{
    }
	
	protected override void Exit(int event_code, object sender, params object[] event_parameters)
	{
		Hermes.sSingleton.DeliverMessage(new HermesMessage("LevelGenerator", new object[] { Priterix.ConstValues.Messaging.SceneSetuper.kExitScene, SceneExitModeEnum.Done }));
	}

	protected override void LateUpdate()
	{
			
	}
			
	protected override void Update()
	{
			
	}
}
