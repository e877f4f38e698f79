/*
 * Handles entry into the Morta menu state by branching on the event that caused it. A menu request
 * stores the scene package and enters the chosen place. A finished scene loads the named next
 * level, and a failed run goes back into the active level. Any other event changes nothing here
 * except the frame counter, which is reset on every entry.
 */
using Priterix.LevelGeneration;
using Priterix.Morta;
using Priterix.GameManager;

public class GameManager_MortaMenuState : ZenraRen.State
{
	private int frame_counter_;

	public GameManager_MortaMenuState()
	{
	}

	protected override void Enter(int event_code, object sender, params object[] event_parameters)
	{
		GameManager_EventsEnum gm_event = (GameManager_EventsEnum)event_code;
		if (gm_event==GameManager_EventsEnum.MORTA_MENU)
		{
			// For MORTA_MENU the parameters are [ScenePackage, MortaPlacesEnum]. The 'as' cast
			// leaves the package null on a type mismatch, while the enum cast on the next line
			// throws instead.
			GameManagerComponent.sSingleton.pActiveScenePackage = event_parameters[0] as ScenePackage;
			MortaPlacesEnum place = (MortaPlacesEnum)event_parameters[1];
			GameFlowInterface.Scenes.Morta.SetActiveLevelAndGoInLevel(place, true);
		}
		else if(gm_event == GameManager_EventsEnum.SCENE_DONE)
		{
			// For SCENE_DONE the parameters are [next level name, bool flag], and the flag is
			// passed straight to LoadNextLevel.
			string next_level_name = (string)event_parameters[0];
			bool with_spawind = (bool)event_parameters[1];
			
			GameFlowInterface.Scenes.Morta.LoadNextLevel(next_level_name, with_spawind);
		}
		else if(gm_event == GameManager_EventsEnum.RUN_FAILED)
		{
			GameFlowInterface.Scenes.Morta.GoInActiveLevel(false);
		}
		
		frame_counter_ = 0;
	}
}
