/*
 * Builds the game manager's hierarchical state machine in code. It first creates a tree of state
 * objects, each registered under a numeric id and a display name. It then adds event-driven
 * transitions between those ids. The root has one region holding Game state parent, whose two
 * parallel regions run side by side: region 0 tracks where the game is (home, level, mode
 * selection, Morta menu, session end) and region 1 tracks which overlay menu is open. A handler
 * subscribed at the end writes event codes into the two mode selector states whenever the HFSM
 * raises OnBeforeSettingHFSMState.
 */
using UnityEngine;
using Valrarel.Utilities;
using ZenraRen;
using Valrarel.Messaging;

public class GameManagerHFSM : ZenraRen.HFSMComponent
{
	/// <summary>
	/// Kept as fields, unlike the other states, so hfsm_OnBeforeSettingHFSMState can reach both
	/// selector instances after Initialization has built them.
	/// </summary>
	private GameModeSelectorState Game_mode_selector_2_21;
	private GameModeSelectorState Game_mode_selector_1_22;
	
	/// <summary>
	/// Runs in a fixed order: it creates the HFSM on this transform, assembles the tree, hands the
	/// root to pRootState, adds the transitions and finally subscribes the handler. Transitions
	/// find their source and target through FindState, using the ids given to
	/// InitializeStateBasics. A changed id must therefore change in its transitions too. Each cast
	/// must also match the class created under that id, or it throws InvalidCastException.
	/// </summary>
	protected override void Initialization()
	{
		Transform transform = this.transform;
		hfsm_ = new HFSM(transform);
		{
			// The last AddChild argument marks one child per region with true. In this tree that
			// is Game state parent, Home initial, Game mode selector 2, Game mode selector 1 and
			// No menu. Home loaded flags none of its children.
			EmptyState __ROOT			 = new EmptyState();
			__ROOT.InitializeStateBasics(transform, hfsm_, -1, "ROOT");
			__ROOT.AddParallel();
			{
				// AddParallel is called twice, giving regions 0 and 1. The first AddChild argument
				// below picks the region: location states use index 0 and overlay menu states use
				// index 1.
				EmptyState __Game_state_parent			 = new EmptyState();
				__Game_state_parent.InitializeStateBasics(transform, hfsm_, 7, "Game state parent");
				__Game_state_parent.AddParallel();
				__Game_state_parent.AddParallel();
				__ROOT.AddChild(0, __Game_state_parent, true);
				{
					// Home parent (id 0) is the target of GAME_MODE from Game mode selector 1, and
					// of MAIN_MENU from Morta menu and from Session end.
					EmptyState __Home_parent					 = new EmptyState();
					__Home_parent.InitializeStateBasics(transform, hfsm_, 0, "Home parent");
					__Home_parent.AddParallel();
					__Game_state_parent.AddChild(0, __Home_parent, false);
					{
						GameManager_HomeInitialState __Home_initial						 = new GameManager_HomeInitialState();
						__Home_initial.InitializeStateBasics(transform, hfsm_, 40, "Home initial");
						__Home_parent.AddChild(0, __Home_initial, true);
					}
					{
						// Home loaded gets its own region for the five home sub-states below. None
						// is flagged true. Transitions from Home initial lead into them on
						// DAY_PASS, MORNING, SPLASH and START_SCREEN.
						GameManager_HomeLoadedState __Home_loaded						 = new GameManager_HomeLoadedState();
						__Home_loaded.InitializeStateBasics(transform, hfsm_, 47, "Home loaded");
						__Home_loaded.AddParallel();
						__Home_parent.AddChild(0, __Home_loaded, false);
						{
							GameManager_HomeDayPassState __Day_pass							 = new GameManager_HomeDayPassState();
							__Day_pass.InitializeStateBasics(transform, hfsm_, 41, "Day pass");
							__Home_loaded.AddChild(0, __Day_pass, false);
						}
						{
							// Cutscene uses EmptyState and only carries transitions. CUTSCENE
							// leads here from Day pass, Morning and Start screen, and DAY_PASS or
							// MORNING lead out.
							EmptyState __Cutscene							 = new EmptyState();
							__Cutscene.InitializeStateBasics(transform, hfsm_, 46, "Cutscene");
							__Home_loaded.AddChild(0, __Cutscene, false);
						}
						{
							GameManager_HomeMorningState __Morning							 = new GameManager_HomeMorningState();
							__Morning.InitializeStateBasics(transform, hfsm_, 42, "Morning");
							__Home_loaded.AddChild(0, __Morning, false);
						}
						{
							GameManager_HomeStartScreenState __Start_screen							 = new GameManager_HomeStartScreenState();
							__Start_screen.InitializeStateBasics(transform, hfsm_, 154, "Start screen");
							__Home_loaded.AddChild(0, __Start_screen, false);
						}
						{
							GameManager_HomeSplashState __Splash							 = new GameManager_HomeSplashState();
							__Splash.InitializeStateBasics(transform, hfsm_, 155, "Splash");
							__Home_loaded.AddChild(0, __Splash, false);
						}
					}
				}
				{
					// Level parent (id 1) is entered on EDITOR_MODE from Game mode selector 1 and
					// on RUN_STARTED from Morta menu. Its flagged child, Game mode selector 2,
					// routes onward to Level loading.
					EmptyState __Level_parent					 = new EmptyState();
					__Level_parent.InitializeStateBasics(transform, hfsm_, 1, "Level parent");
					__Level_parent.AddParallel();
					__Game_state_parent.AddChild(0, __Level_parent, false);
					{
						GameManagerPlayingState __Playing_state						 = new GameManagerPlayingState();
						__Playing_state.InitializeStateBasics(transform, hfsm_, 2, "Playing state");
						__Level_parent.AddChild(0, __Playing_state, false);
					}
					{
						GameManager_LevelLoadingState __Level_loading						 = new GameManager_LevelLoadingState();
						__Level_loading.InitializeStateBasics(transform, hfsm_, 4, "Level loading");
						__Level_parent.AddChild(0, __Level_loading, false);
					}
					{
						Game_mode_selector_2_21 = new GameModeSelectorState();
						Game_mode_selector_2_21.InitializeStateBasics(transform, hfsm_, 21, "Game mode selector 2");
						__Level_parent.AddChild(0, Game_mode_selector_2_21, true);
					}
					{
						// None (id 24) has no outgoing transitions. It is reached only from Return
						// to main menu mode selector on EDITOR_MODE.
						EmptyState __None						 = new EmptyState();
						__None.InitializeStateBasics(transform, hfsm_, 24, "None");
						__Level_parent.AddChild(0, __None, false);
					}
					{
						// Leads to None on EDITOR_MODE and to Session end (id 48) on
						// SESSION_END_SCREEN.
						GameManager_ReturnHomeState __Return_to_main_menu_mode_selector						 = new GameManager_ReturnHomeState();
						__Return_to_main_menu_mode_selector.InitializeStateBasics(transform, hfsm_, 25, "Return to main menu mode selector");
						__Level_parent.AddChild(0, __Return_to_main_menu_mode_selector, false);
					}
				}
				{
					// Region 0's flagged child, just as No menu is region 1's.
					Game_mode_selector_1_22 = new GameModeSelectorState();
					Game_mode_selector_1_22.InitializeStateBasics(transform, hfsm_, 22, "Game mode selector 1");
					__Game_state_parent.AddChild(0, Game_mode_selector_1_22, true);
				}
				{
					// Morta menu (id 26) is reached on SCENE_DONE or RUN_FAILED from Playing, and
					// on MORTA_MENU from Home parent. RUN_STARTED leads back into Level parent,
					// MAIN_MENU leads home and SESSION_END_SCREEN leads to Session end.
					GameManager_MortaMenuState __Morta_menu					 = new GameManager_MortaMenuState();
					__Morta_menu.InitializeStateBasics(transform, hfsm_, 26, "Morta menu");
					__Game_state_parent.AddChild(0, __Morta_menu, false);
				}
				{
					// Session end has a single way out: MAIN_MENU to Home parent.
					GameManager_SessionEndState __Session_end					 = new GameManager_SessionEndState();
					__Session_end.InitializeStateBasics(transform, hfsm_, 48, "Session end");
					__Game_state_parent.AddChild(0, __Session_end, false);
				}
				{
					// Each overlay menu state in region 1 is opened from No menu (id 151) by its
					// own event. Each also has a closing event that leads back to No menu.
					GameManagerCharacterSelectMenuVisibleState __Character_select_menu_visible					 = new GameManagerCharacterSelectMenuVisibleState();
					__Character_select_menu_visible.InitializeStateBasics(transform, hfsm_, 27, "Character select menu visible");
					__Game_state_parent.AddChild(1, __Character_select_menu_visible, false);
				}
				{
					GameManagerWorkshopMenuVisibleState __Equipments_menu_visible					 = new GameManagerWorkshopMenuVisibleState();
					__Equipments_menu_visible.InitializeStateBasics(transform, hfsm_, 36, "Equipments menu visible");
					__Game_state_parent.AddChild(1, __Equipments_menu_visible, false);
				}
				{
					Priterix.Managers.King.GameManager.HFSM.GameManagerLoreFictionPopupVisibleState __LoreFictionPopupVisible					 = new Priterix.Managers.King.GameManager.HFSM.GameManagerLoreFictionPopupVisibleState();
					__LoreFictionPopupVisible.InitializeStateBasics(transform, hfsm_, 49, "LoreFictionPopupVisible");
					__Game_state_parent.AddChild(1, __LoreFictionPopupVisible, false);
				}
				{
					// Pause menu and tutorial menu also switch directly between each other,
					// without passing through No menu. GAMEPLAY_TUTORIAL goes from pause to
					// tutorial, and PAUSE_MENU goes from tutorial to pause.
					GameManagerPauseMenuVisibleState __Pause_menu_visible					 = new GameManagerPauseMenuVisibleState();
					__Pause_menu_visible.InitializeStateBasics(transform, hfsm_, 30, "Pause menu visible");
					__Game_state_parent.AddChild(1, __Pause_menu_visible, false);
				}
				{
					GameManagerNoMenuState __No_menu					 = new GameManagerNoMenuState();
					__No_menu.InitializeStateBasics(transform, hfsm_, 151, "No menu");
					__Game_state_parent.AddChild(1, __No_menu, true);
				}
				{
					GameManagerCharacterUpgradesVisibleState __Character_upgrade_visible					 = new GameManagerCharacterUpgradesVisibleState();
					__Character_upgrade_visible.InitializeStateBasics(transform, hfsm_, 153, "Character upgrade visible");
					__Game_state_parent.AddChild(1, __Character_upgrade_visible, false);
				}
				{
					GameManager_TutorialMenuVisibleState __Tutorial_menu_visible					 = new GameManager_TutorialMenuVisibleState();
					__Tutorial_menu_visible.InitializeStateBasics(transform, hfsm_, 156, "Tutorial menu visible");
					__Game_state_parent.AddChild(1, __Tutorial_menu_visible, false);
				}
			}
			__ROOT.SetParentParallelIndex(null, 0);
			hfsm_.pRootState = __ROOT;
		}
		{
			// Each block finds a source by id, casts it and adds one TransitionComponent. The
			// arguments are the HFSM, the source, the event code as int, null, and the target
			// found by id.
			GameManager_LevelLoadingState state = (GameManager_LevelLoadingState) hfsm_.FindState(4);
			state.AddTransition(new TransitionComponent(hfsm_, state, (int) GameManager_EventsEnum.SCENE_READY, null, hfsm_.FindState(2)));
		}
		{
			// Both GAME_MODE and EDITOR_MODE lead to Level loading. GameManager_LevelLoadingState
			// tells them apart by the event code it receives.
			GameModeSelectorState state = (GameModeSelectorState) hfsm_.FindState(21);
			state.AddTransition(new TransitionComponent(hfsm_, state, (int) GameManager_EventsEnum.GAME_MODE, null, hfsm_.FindState(4)));
		}
		{
			GameModeSelectorState state = (GameModeSelectorState) hfsm_.FindState(21);
			state.AddTransition(new TransitionComponent(hfsm_, state, (int) GameManager_EventsEnum.EDITOR_MODE, null, hfsm_.FindState(4)));
		}
		{
			// Game mode selector 1 branches instead: GAME_MODE targets Home parent and EDITOR_MODE
			// targets Level parent.
			GameModeSelectorState state = (GameModeSelectorState) hfsm_.FindState(22);
			state.AddTransition(new TransitionComponent(hfsm_, state, (int) GameManager_EventsEnum.GAME_MODE, null, hfsm_.FindState(0)));
		}
		{
			GameModeSelectorState state = (GameModeSelectorState) hfsm_.FindState(22);
			state.AddTransition(new TransitionComponent(hfsm_, state, (int) GameManager_EventsEnum.EDITOR_MODE, null, hfsm_.FindState(1)));
		}
		{
			// MAIN_MENU and SCENE_FAIL send Playing to id 25, while SCENE_DONE and RUN_FAILED send
			// it to Morta menu. Only SCENE_DONE makes GameManagerPlayingState.Exit report Done and
			// call LevelFinished.
			GameManagerPlayingState state = (GameManagerPlayingState) hfsm_.FindState(2);
			state.AddTransition(new TransitionComponent(hfsm_, state, (int) GameManager_EventsEnum.MAIN_MENU, null, hfsm_.FindState(25)));
		}
		{
			GameManagerPlayingState state = (GameManagerPlayingState) hfsm_.FindState(2);
			state.AddTransition(new TransitionComponent(hfsm_, state, (int) GameManager_EventsEnum.SCENE_FAIL, null, hfsm_.FindState(25)));
		}
		{
			GameManager_ReturnHomeState state = (GameManager_ReturnHomeState) hfsm_.FindState(25);
			state.AddTransition(new TransitionComponent(hfsm_, state, (int) GameManager_EventsEnum.EDITOR_MODE, null, hfsm_.FindState(24)));
		}
		{
			// This is the only transition here whose source is a parent state (Home parent) rather
			// than a leaf.
			EmptyState state = (EmptyState) hfsm_.FindState(0);
			state.AddTransition(new TransitionComponent(hfsm_, state, (int) GameManager_EventsEnum.MORTA_MENU, null, hfsm_.FindState(26)));
		}
		{
			GameManager_MortaMenuState state = (GameManager_MortaMenuState) hfsm_.FindState(26);
			state.AddTransition(new TransitionComponent(hfsm_, state, (int) GameManager_EventsEnum.RUN_STARTED, null, hfsm_.FindState(1)));
		}
		{
			GameManagerPlayingState state = (GameManagerPlayingState) hfsm_.FindState(2);
			state.AddTransition(new TransitionComponent(hfsm_, state, (int) GameManager_EventsEnum.SCENE_DONE, null, hfsm_.FindState(26)));
		}
		{
			GameManagerPlayingState state = (GameManagerPlayingState) hfsm_.FindState(2);
			state.AddTransition(new TransitionComponent(hfsm_, state, (int) GameManager_EventsEnum.RUN_FAILED, null, hfsm_.FindState(26)));
		}
		{
			GameManager_MortaMenuState state = (GameManager_MortaMenuState) hfsm_.FindState(26);
			state.AddTransition(new TransitionComponent(hfsm_, state, (int) GameManager_EventsEnum.MAIN_MENU, null, hfsm_.FindState(0)));
		}
		{
			// Home initial can go to Day pass, Morning, Splash or Start screen. Splash leads to
			// Start screen, and Start screen leads to Morning or Cutscene. Day pass, Morning and
			// Cutscene move among themselves on DAY_PASS, MORNING and CUTSCENE.
			GameManager_HomeInitialState state = (GameManager_HomeInitialState) hfsm_.FindState(40);
			state.AddTransition(new TransitionComponent(hfsm_, state, (int) GameManager_EventsEnum.DAY_PASS, null, hfsm_.FindState(41)));
		}
		{
			GameManager_HomeDayPassState state = (GameManager_HomeDayPassState) hfsm_.FindState(41);
			state.AddTransition(new TransitionComponent(hfsm_, state, (int) GameManager_EventsEnum.MORNING, null, hfsm_.FindState(42)));
		}
		{
			GameManager_HomeInitialState state = (GameManager_HomeInitialState) hfsm_.FindState(40);
			state.AddTransition(new TransitionComponent(hfsm_, state, (int) GameManager_EventsEnum.MORNING, null, hfsm_.FindState(42)));
		}
		{
			GameManager_HomeDayPassState state = (GameManager_HomeDayPassState) hfsm_.FindState(41);
			state.AddTransition(new TransitionComponent(hfsm_, state, (int) GameManager_EventsEnum.CUTSCENE, null, hfsm_.FindState(46)));
		}
		{
			EmptyState state = (EmptyState) hfsm_.FindState(46);
			state.AddTransition(new TransitionComponent(hfsm_, state, (int) GameManager_EventsEnum.DAY_PASS, null, hfsm_.FindState(41)));
		}
		{
			EmptyState state = (EmptyState) hfsm_.FindState(46);
			state.AddTransition(new TransitionComponent(hfsm_, state, (int) GameManager_EventsEnum.MORNING, null, hfsm_.FindState(42)));
		}
		{
			GameManager_HomeMorningState state = (GameManager_HomeMorningState) hfsm_.FindState(42);
			state.AddTransition(new TransitionComponent(hfsm_, state, (int) GameManager_EventsEnum.CUTSCENE, null, hfsm_.FindState(46)));
		}
		{
			// SESSION_END_SCREEN reaches Session end from two sources: Return to main menu mode
			// selector and Morta menu.
			GameManager_ReturnHomeState state = (GameManager_ReturnHomeState) hfsm_.FindState(25);
			state.AddTransition(new TransitionComponent(hfsm_, state, (int) GameManager_EventsEnum.SESSION_END_SCREEN, null, hfsm_.FindState(48)));
		}
		{
			GameManager_MortaMenuState state = (GameManager_MortaMenuState) hfsm_.FindState(26);
			state.AddTransition(new TransitionComponent(hfsm_, state, (int) GameManager_EventsEnum.SESSION_END_SCREEN, null, hfsm_.FindState(48)));
		}
		{
			GameManager_SessionEndState state = (GameManager_SessionEndState) hfsm_.FindState(48);
			state.AddTransition(new TransitionComponent(hfsm_, state, (int) GameManager_EventsEnum.MAIN_MENU, null, hfsm_.FindState(0)));
		}
		{
			Priterix.Managers.King.GameManager.HFSM.GameManagerLoreFictionPopupVisibleState state = (Priterix.Managers.King.GameManager.HFSM.GameManagerLoreFictionPopupVisibleState) hfsm_.FindState(49);
			state.AddTransition(new TransitionComponent(hfsm_, state, (int) GameManager_EventsEnum.LORE_FICTION_POPUP_HIDE, null, hfsm_.FindState(151)));
		}
		{
			// Equipments menu closes on EMPTY_STATE and Character select closes on GOTO_MAIN_MENU.
			// Both lead back to No menu.
			GameManagerWorkshopMenuVisibleState state = (GameManagerWorkshopMenuVisibleState) hfsm_.FindState(36);
			state.AddTransition(new TransitionComponent(hfsm_, state, (int) GameManager_EventsEnum.EMPTY_STATE, null, hfsm_.FindState(151)));
		}
		{
			GameManagerCharacterSelectMenuVisibleState state = (GameManagerCharacterSelectMenuVisibleState) hfsm_.FindState(27);
			state.AddTransition(new TransitionComponent(hfsm_, state, (int) GameManager_EventsEnum.GOTO_MAIN_MENU, null, hfsm_.FindState(151)));
		}
		{
			GameManagerPauseMenuVisibleState state = (GameManagerPauseMenuVisibleState) hfsm_.FindState(30);
			state.AddTransition(new TransitionComponent(hfsm_, state, (int) GameManager_EventsEnum.PAUSE_MENU_BACK, null, hfsm_.FindState(151)));
		}
		{
			// No menu has six outgoing transitions, one for each overlay: pause, character select,
			// equipments, lore popup, character upgrades and tutorial.
			GameManagerNoMenuState state = (GameManagerNoMenuState) hfsm_.FindState(151);
			state.AddTransition(new TransitionComponent(hfsm_, state, (int) GameManager_EventsEnum.PAUSE_MENU, null, hfsm_.FindState(30)));
		}
		{
			GameManagerNoMenuState state = (GameManagerNoMenuState) hfsm_.FindState(151);
			state.AddTransition(new TransitionComponent(hfsm_, state, (int) GameManager_EventsEnum.GO_TO_CHARACTER_SELECT, null, hfsm_.FindState(27)));
		}
		{
			GameManagerNoMenuState state = (GameManagerNoMenuState) hfsm_.FindState(151);
			state.AddTransition(new TransitionComponent(hfsm_, state, (int) GameManager_EventsEnum.GO_TO_EQUIPMENTS, null, hfsm_.FindState(36)));
		}
		{
			GameManagerNoMenuState state = (GameManagerNoMenuState) hfsm_.FindState(151);
			state.AddTransition(new TransitionComponent(hfsm_, state, (int) GameManager_EventsEnum.LORE_FICTION_POPUP_SHOW, null, hfsm_.FindState(49)));
		}
		{
			GameManagerNoMenuState state = (GameManagerNoMenuState) hfsm_.FindState(151);
			state.AddTransition(new TransitionComponent(hfsm_, state, (int) GameManager_EventsEnum.CHARACTER_UPGRADES_SHOW, null, hfsm_.FindState(153)));
		}
		{
			GameManagerCharacterUpgradesVisibleState state = (GameManagerCharacterUpgradesVisibleState) hfsm_.FindState(153);
			state.AddTransition(new TransitionComponent(hfsm_, state, (int) GameManager_EventsEnum.CHARACTER_UPGRADES_HIDE, null, hfsm_.FindState(151)));
		}
		{
			GameManager_HomeStartScreenState state = (GameManager_HomeStartScreenState) hfsm_.FindState(154);
			state.AddTransition(new TransitionComponent(hfsm_, state, (int) GameManager_EventsEnum.MORNING, null, hfsm_.FindState(42)));
		}
		{
			GameManager_HomeStartScreenState state = (GameManager_HomeStartScreenState) hfsm_.FindState(154);
			state.AddTransition(new TransitionComponent(hfsm_, state, (int) GameManager_EventsEnum.CUTSCENE, null, hfsm_.FindState(46)));
		}
		{
			// This gives Home initial four exits: DAY_PASS, MORNING, SPLASH and START_SCREEN.
			GameManager_HomeInitialState state = (GameManager_HomeInitialState) hfsm_.FindState(40);
			state.AddTransition(new TransitionComponent(hfsm_, state, (int) GameManager_EventsEnum.SPLASH, null, hfsm_.FindState(155)));
		}
		{
			GameManager_HomeSplashState state = (GameManager_HomeSplashState) hfsm_.FindState(155);
			state.AddTransition(new TransitionComponent(hfsm_, state, (int) GameManager_EventsEnum.START_SCREEN, null, hfsm_.FindState(154)));
		}
		{
			GameManagerNoMenuState state = (GameManagerNoMenuState) hfsm_.FindState(151);
			state.AddTransition(new TransitionComponent(hfsm_, state, (int) GameManager_EventsEnum.GAMEPLAY_TUTORIAL, null, hfsm_.FindState(156)));
		}
		{
			GameManager_TutorialMenuVisibleState state = (GameManager_TutorialMenuVisibleState) hfsm_.FindState(156);
			state.AddTransition(new TransitionComponent(hfsm_, state, (int) GameManager_EventsEnum.GAMEPLAY_TUTORIAL_BACK, null, hfsm_.FindState(151)));
		}
		{
			GameManagerPauseMenuVisibleState state = (GameManagerPauseMenuVisibleState) hfsm_.FindState(30);
			state.AddTransition(new TransitionComponent(hfsm_, state, (int) GameManager_EventsEnum.GAMEPLAY_TUTORIAL, null, hfsm_.FindState(156)));
		}
		{
			GameManager_TutorialMenuVisibleState state = (GameManager_TutorialMenuVisibleState) hfsm_.FindState(156);
			state.AddTransition(new TransitionComponent(hfsm_, state, (int) GameManager_EventsEnum.PAUSE_MENU, null, hfsm_.FindState(30)));
		}
		{
			GameManager_HomeInitialState state = (GameManager_HomeInitialState) hfsm_.FindState(40);
			state.AddTransition(new TransitionComponent(hfsm_, state, (int) GameManager_EventsEnum.START_SCREEN, null, hfsm_.FindState(154)));
		}
		// Subscribed last, after both selector fields have been assigned, because the handler
		// dereferences both fields.
		hfsm_.OnBeforeSettingHFSMState += new HFSMDelegate(hfsm_OnBeforeSettingHFSMState);
	}

	/// <summary>
	/// Uses reflection to set game_mode_event_ and editor_mode_event_ on both selectors to
	/// GAME_MODE and EDITOR_MODE. These are the same events their transitions listen for. The field
	/// names are strings, so renaming those fields is not caught at compile time.
	/// </summary>
	void hfsm_OnBeforeSettingHFSMState(HFSM hfsm)
	{
		{
			System.Type type = Game_mode_selector_2_21.GetType();
			ReflectionUtility.GetField(type, "game_mode_event_").SetValue(Game_mode_selector_2_21, GameManager_EventsEnum.GAME_MODE);
			ReflectionUtility.GetField(type, "editor_mode_event_").SetValue(Game_mode_selector_2_21, GameManager_EventsEnum.EDITOR_MODE);
		}
		{
			System.Type type = Game_mode_selector_1_22.GetType();
			ReflectionUtility.GetField(type, "game_mode_event_").SetValue(Game_mode_selector_1_22, GameManager_EventsEnum.GAME_MODE);
			ReflectionUtility.GetField(type, "editor_mode_event_").SetValue(Game_mode_selector_1_22, GameManager_EventsEnum.EDITOR_MODE);
		}
	}

}
