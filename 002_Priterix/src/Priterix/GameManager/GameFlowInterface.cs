/*
 * Turns game-flow requests into events pushed onto the HFSM held by
 * GameManagerComponent.sSingleton.pGameStateManagerHFSM, so that singleton must exist whenever any
 * method here runs. The private Push_ helpers each push one GameManager_EventsEnum value, with a
 * null second argument and sometimes extra arguments. The nested Scenes classes give public entry
 * points grouped into Morta, Home and Playing, and these route through the helpers. Some entry
 * points change state before pushing: Morta selects the place and level on the active scene
 * package and tells the narration manager, Home.GoToMorta queues two events and saves, and Playing
 * saves and records death stats. Home keeps one static flag so its pre-loading narration call runs
 * once until it is reset.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

using ZenraRen;

using Priterix.CameraManager;
using Priterix.LevelGeneration;
using Priterix.Player;
using Priterix.Home;
using Priterix.Morta;
using Priterix.King;
using Priterix.Narrative;

namespace Priterix.GameManager
{
    public static class GameFlowInterface
    {
        /// <summary>
        /// Public entry point that switches the state machine to normal play; the event is pushed,
        /// not handled, here.
        /// </summary>
        public static void Push_GameMode()
        {
            var hfsm = GameManagerComponent.sSingleton.pGameStateManagerHFSM.pHFSM;
            hfsm.PushEvent((int)GameManager_EventsEnum.GAME_MODE);
        }

        /// <summary>
        /// Editor-mode counterpart of Push_GameMode; Playing.PlayerDied checks
        /// GameModeEnum.GameMode and does nothing in any other mode.
        /// </summary>
        public static void Push_EditorMode()
        {
            var hfsm = GameManagerComponent.sSingleton.pGameStateManagerHFSM.pHFSM;
            hfsm.PushEvent((int)GameManager_EventsEnum.EDITOR_MODE);
        }

        private static void Push_ShowingPauseMenuRequested()
        {
            var hfsm = GameManagerComponent.sSingleton.pGameStateManagerHFSM.pHFSM;
            hfsm.PushEvent((int)GameManager_EventsEnum.PAUSE_MENU);
        }

        private static void Push_HidingPauseMenuRequested()
        {
            var hfsm = GameManagerComponent.sSingleton.pGameStateManagerHFSM.pHFSM;
            hfsm.PushEvent((int)GameManager_EventsEnum.PAUSE_MENU_BACK);
        }

        /// <summary>
        /// from_pause_menu travels as the event's extra argument, so the state machine can tell
        /// where the tutorial was opened from.
        /// </summary>
        private static void Push_ShowingTutorialMenuRequested(bool from_pause_menu)
        {
            var hfsm = GameManagerComponent.sSingleton.pGameStateManagerHFSM.pHFSM;
            hfsm.PushEvent((int)GameManager_EventsEnum.GAMEPLAY_TUTORIAL, null, from_pause_menu);
        }

        private static void Push_HidingTutorialMenuRequested()
        {
            var hfsm = GameManagerComponent.sSingleton.pGameStateManagerHFSM.pHFSM;
            hfsm.PushEvent((int)GameManager_EventsEnum.GAMEPLAY_TUTORIAL_BACK);
        }

        /// <summary>
        /// show_start_screen is passed through as an extra argument; Scenes.GoToHome always passes
        /// false.
        /// </summary>
        private static void Push_ExitToHomeRequested(bool show_start_screen)
        {
            var hfsm = GameManagerComponent.sSingleton.pGameStateManagerHFSM.pHFSM;
            hfsm.PushEvent((int)GameManager_EventsEnum.MAIN_MENU, null, show_start_screen);
        }

        /// <summary>
        /// Both arguments are passed on with SCENE_DONE; Playing.LevelFinished reaches this through
        /// Playing.LoadNextLevel after saving.
        /// </summary>
        private static void Push_NextLevelRequested(string session_end_window_message, bool skip_session_end_window)
        {
            var hfsm = GameManagerComponent.sSingleton.pGameStateManagerHFSM.pHFSM;
            hfsm.PushEvent((int)GameManager_EventsEnum.SCENE_DONE, null, session_end_window_message, skip_session_end_window);
        }

        /// <summary>
        /// A restart is signalled with RUN_FAILED, the same event used when a run fails.
        /// </summary>
        private static void Push_RestartLevelRequested()
        {
            var hfsm = GameManagerComponent.sSingleton.pGameStateManagerHFSM.pHFSM;
            hfsm.PushEvent((int)GameManager_EventsEnum.RUN_FAILED);
        }

        /// <summary>
        /// keep_players rides on RUN_STARTED; Morta passes true when moving to the next level of a
        /// place, and callers choose it otherwise.
        /// </summary>
        private static void Push_LevelStartRequested(bool keep_players)
        {
            var hfsm = GameManagerComponent.sSingleton.pGameStateManagerHFSM.pHFSM;
            hfsm.PushEvent((int)GameManager_EventsEnum.RUN_STARTED, null, keep_players);
        }

        /// <summary>
        /// The event carries the result of ScenePackage.CreateScenePackage(scene_package), not the
        /// caller's package itself, followed by the target place.
        /// </summary>
        private static void Push_GameStartRequested(ScenePackage scene_package, MortaPlacesEnum place)
        {
            var hfsm = GameManagerComponent.sSingleton.pGameStateManagerHFSM.pHFSM;
            hfsm.PushEvent((int)GameManager_EventsEnum.MORTA_MENU, null
                , ScenePackage.CreateScenePackage(scene_package), place);
        }

        /// <summary>
        /// on_hiding is passed with the event; Home.ShowPotionMenu passes null, and
        /// Scenes.ShowPotionsMenu forwards whatever it gets.
        /// </summary>
        private static void Push_ShowingPotionMenuRequested(Action on_hiding)
        {
            var hfsm = GameManagerComponent.sSingleton.pGameStateManagerHFSM.pHFSM;
            hfsm.PushEvent((int)GameManager_EventsEnum.POTIONS_MENU_SHOW, null, on_hiding);
        }

        private static void Push_HidingPotionsMenuRequested()
        {
            var hfsm = GameManagerComponent.sSingleton.pGameStateManagerHFSM.pHFSM;
            hfsm.PushEvent((int)GameManager_EventsEnum.POTIONS_MENU_HIDE);
        }

        private static void Push_ShowingWorkshopMenuRequested()
        {
            var hfsm = GameManagerComponent.sSingleton.pGameStateManagerHFSM.pHFSM;
            // Unlike most helpers, this one passes an explicit null as a third argument.
            hfsm.PushEvent((int)GameManager_EventsEnum.GO_TO_EQUIPMENTS, null, null);
        }

        private static void Push_HidingWorkshopMenuRequested()
        {
            var hfsm = GameManagerComponent.sSingleton.pGameStateManagerHFSM.pHFSM;
            // Hiding the workshop is done by pushing EMPTY_STATE rather than a dedicated hide
            // event.
            hfsm.PushEvent((int)GameManager_EventsEnum.EMPTY_STATE);
        }

        private static void Push_ShowingLoreFictionPopupRequested()
        {
            var hfsm = GameManagerComponent.sSingleton.pGameStateManagerHFSM.pHFSM;
            hfsm.PushEvent((int)GameManager_EventsEnum.LORE_FICTION_POPUP_SHOW);
        }

        private static void Push_HidingLoreFictionPopupRequested()
        {
            var hfsm = GameManagerComponent.sSingleton.pGameStateManagerHFSM.pHFSM;
            hfsm.PushEvent((int)GameManager_EventsEnum.LORE_FICTION_POPUP_HIDE);
        }

        private static void Push_HidingCharacterUpgradePopupRequested()
        {
            var hfsm = GameManagerComponent.sSingleton.pGameStateManagerHFSM.pHFSM;
            hfsm.PushEvent((int)GameManager_EventsEnum.CHARACTER_UPGRADES_HIDE);
        }

        private static void Push_ShowingCharacterUpgradePopupRequested()
        {
            var hfsm = GameManagerComponent.sSingleton.pGameStateManagerHFSM.pHFSM;
            hfsm.PushEvent((int)GameManager_EventsEnum.CHARACTER_UPGRADES_SHOW);
        }

        private static void Push_ShowingFamilyStatsHUDRequested()
        {
            throw new Exception("This method should not be called since family system doesn't exist anymore.");
        }

        private static void Push_HidingFamilyStatsHUDRequested()
        {
            throw new Exception("This method should not be called since family system doesn't exist anymore.");
        }

        /// <summary>
        /// Pushes SCENE_FAIL; reached only through Playing.PlayerDied, which checks the game mode
        /// first.
        /// </summary>
        private static void Push_PlayerDied()
        {
            var hfsm = GameManagerComponent.sSingleton.pGameStateManagerHFSM.pHFSM;
            hfsm.PushEvent((int)GameManager_EventsEnum.SCENE_FAIL);
        }

        /// <summary>
        /// The place and the on_hiding callback are passed as two extra arguments, in that order.
        /// </summary>
        private static void Push_ShowingCharacterSelectMenuRequested(MortaPlacesEnum place, Action on_hiding)
        {
            var hfsm = GameManagerComponent.sSingleton.pGameStateManagerHFSM.pHFSM;
            hfsm.PushEvent((int)GameManager_EventsEnum.GO_TO_CHARACTER_SELECT, null, place, on_hiding);
        }

        /// <summary>
        /// Hiding character select pushes GOTO_MAIN_MENU; Home.GoToMorta also uses it right after
        /// queuing MORTA_MENU.
        /// </summary>
        private static void Push_HidingCharacterSelectMenuRequested()
        {
            var hfsm = GameManagerComponent.sSingleton.pGameStateManagerHFSM.pHFSM;
            hfsm.PushEvent((int)GameManager_EventsEnum.GOTO_MAIN_MENU);
        }

        private static void Push_HomeStartScreenRequested()
        {
            var hfsm = GameManagerComponent.sSingleton.pGameStateManagerHFSM.pHFSM;
            hfsm.PushEvent((int)GameManager_EventsEnum.START_SCREEN);
        }

        private static void Push_HomeSplashScreenRequested()
        {
            var hfsm = GameManagerComponent.sSingleton.pGameStateManagerHFSM.pHFSM;
            hfsm.PushEvent((int)GameManager_EventsEnum.SPLASH);
        }

        /// <summary>
        /// The DayPassSequenceStateEnum value is passed unchanged as the event argument.
        /// </summary>
        private static void Push_HomeDayPassRequested(DayPassSequenceStateEnum state)
        {
            var hfsm = GameManagerComponent.sSingleton.pGameStateManagerHFSM.pHFSM;
            hfsm.PushEvent((int)GameManager_EventsEnum.DAY_PASS, null, state);
        }

        private static void Push_HomeCutsceneRequested()
        {
            var hfsm = GameManagerComponent.sSingleton.pGameStateManagerHFSM.pHFSM;
            hfsm.PushEvent((int)GameManager_EventsEnum.CUTSCENE);
        }

        private static void Push_HomeMorningRequested(bool set_idles)
        {
            var hfsm = GameManagerComponent.sSingleton.pGameStateManagerHFSM.pHFSM;
            hfsm.PushEvent((int)GameManager_EventsEnum.MORNING, null, set_idles);
        }

        /// <summary>
        /// Public because Morta.LoadNextLevel calls it with GameRunFinishReasonEnum.Win when a
        /// place has no levels left; reason, message and skip flag are passed in that order.
        /// </summary>
        public static void Push_SessionEndRequested(GameRunFinishReasonEnum reason, string message, bool skip_session_end_window)
        {
            var hfsm = GameManagerComponent.sSingleton.pGameStateManagerHFSM.pHFSM;
            hfsm.PushEvent((int)GameManager_EventsEnum.SESSION_END_SCREEN, null, reason, message, skip_session_end_window);
        }

        /// <summary>
        /// Public entry point that reports a loaded level by pushing SCENE_READY.
        /// </summary>
        public static void HFSMCALL_Push_LevelLoaded()
        {
            var hfsm = GameManagerComponent.sSingleton.pGameStateManagerHFSM.pHFSM;
            hfsm.PushEvent((int)GameManager_EventsEnum.SCENE_READY);
        }

        /// <summary>
        /// Public entry points grouped by context; each one without a body of its own forwards to
        /// exactly one private Push_ helper.
        /// </summary>
        public static class Scenes
        {
            public static void ShowPotionsMenu(Action on_hiding)
            {
                GameFlowInterface.Push_ShowingPotionMenuRequested(on_hiding);
            }

            public static void HidePotionsMenu()
            {
                GameFlowInterface.Push_HidingPotionsMenuRequested();
            }

            public static void ShowPauseMenu()
            {
                GameFlowInterface.Push_ShowingPauseMenuRequested();
            }

            public static void HidePauseMenu()
            {
                GameFlowInterface.Push_HidingPauseMenuRequested();
            }

            public static void ShowTutorialMenu(bool from_pause_menu)
            {
                GameFlowInterface.Push_ShowingTutorialMenuRequested(from_pause_menu);
            }

            public static void HideTutorialMenu()
            {
                GameFlowInterface.Push_HidingTutorialMenuRequested();
            }

            /// <summary>
            /// Leaves for home without asking for the start screen (show_start_screen is false).
            /// </summary>
            public static void GoToHome()
            {
                GameFlowInterface.Push_ExitToHomeRequested(false);
            }

            public static void ShowLoreFictionPopup()
            {
                GameFlowInterface.Push_ShowingLoreFictionPopupRequested();
            }

            public static void HideLoreFictionPopup()
            {
                GameFlowInterface.Push_HidingLoreFictionPopupRequested();
            }

            public static void ShowCharacterUpgradeMenu()
            {
                GameFlowInterface.Push_ShowingCharacterUpgradePopupRequested();
            }

            public static void HideCharacterUpgradeMenu()
            {
                GameFlowInterface.Push_HidingCharacterUpgradePopupRequested();
            }

            public static class Morta
            {
                /// <summary>
                /// Order matters: SetActivePlace runs first so that pActivePlace refers to
                /// morta_place when TrySetActiveLevel is called below.
                /// </summary>
                private static void SetActiveLevelAndGoInLevel(MortaPlacesEnum morta_place, int active_level_index, bool keep_players)
                {
                    var game_mgr = GameManagerComponent.sSingleton;
                    var spackage = game_mgr.pActiveScenePackage;

                    spackage.SetActivePlace(morta_place);

                    // Only level index 0 marks the start of a run: the narration manager is told
                    // the place's levels are about to start, and RunStarted is called. Later
                    // indices skip both steps.
                    if (active_level_index == 0)
                    {
                        NarrationManagerComponent.sSingleton.BeforeStartingPlaceLevels(spackage);
                        game_mgr.RunStarted();
                    }

                    // The level detail is recorded before TrySetActiveLevel, so it is already set
                    // even when that call fails.
                    game_mgr.SetActiveLevelDetail(morta_place, active_level_index);

                    // On success RUN_STARTED is queued with keep_players. On failure an exception
                    // is thrown and no event is pushed, but the earlier steps, including
                    // RunStarted for index 0, have already run.
                    if (spackage.pActivePlace.TrySetActiveLevel(active_level_index))
                    {
                        GameFlowInterface.Push_LevelStartRequested(keep_players);
                    } else
                    {
                        throw new System.Exception("Something is wrong! call jdoe");
                    }
                }

                /// <summary>
                /// Always starts at level 0, so a call such as SetActiveLevelAndGoInLevel(place,
                /// false) sets the place, runs the run-start narration and RunStarted, and then
                /// pushes RUN_STARTED with keep_players false.
                /// </summary>
                public static void SetActiveLevelAndGoInLevel(MortaPlacesEnum morta_place, bool keep_players)
                {
                    SetActiveLevelAndGoInLevel(morta_place, 0, keep_players);
                }

                public static void LoadNextLevel(string session_end_window_message, bool skip_session_end_window)
                {
                    // The place is read before TryGotoNextLevel is called, so PlaceLevelsFinished
                    // below gets the place whose levels just ended.
                    ScenePackage spackage = GameManagerComponent.sSingleton.pActiveScenePackage;
                    MortaPlacesEnum morta_places = spackage.pActivePlace.pPlace;

                    var narr_mgr = NarrationManagerComponent.sSingleton;
                    // The narration manager hears about the finished level before the package
                    // moves on, whichever branch follows.
                    narr_mgr.LevelFinished(spackage);

                    // When the package can advance, the next level starts with players kept.
                    // Otherwise the place is done: narration is told, and a session end with
                    // reason Win is pushed using the caller's message and skip flag.
                    if (spackage.TryGotoNextLevel())
                    {
                        GoInActiveLevel(true);
                    } else
                    {
                        narr_mgr.PlaceLevelsFinished(morta_places);
                        GameFlowInterface.Push_SessionEndRequested(
                            GameRunFinishReasonEnum.Win, session_end_window_message, skip_session_end_window);
                    }
                }

                /// <summary>
                /// Pushes RUN_STARTED without changing the active level, so it starts whatever
                /// level the active package currently points at.
                /// </summary>
                public static void GoInActiveLevel(bool keep_players)
                {
                    GameFlowInterface.Push_LevelStartRequested(keep_players);
                }
            }

            public static class Home
            {
                /// <summary>
                /// Static, so its value lasts across calls and scene changes until
                /// ResetIsBeforeLoadingHomePushed clears it.
                /// </summary>
                private static bool is_before_loading_home_pushed_ = false;

                /// <summary>
                /// Sets the selected character, then queues MORTA_MENU followed by GOTO_MAIN_MENU,
                /// then saves. The save comes after both events are pushed.
                /// </summary>
                public static void GoToMorta(
                    PlayerCharacterEnum selected_player, MortaPlacesEnum place
                    , ScenePackage scene_package)
                {
                    var game_mgr = GameManagerComponent.sSingleton;
                    game_mgr.SetSelectedCharacter(selected_player);
                    GameFlowInterface.Push_GameStartRequested(scene_package, place);
                    GameFlowInterface.Push_HidingCharacterSelectMenuRequested();
                    GameManagerComponent.sSingleton.Save();
                }

                /// <summary>
                /// Uses game_mgr.pScenePackage as the package; Morta reads pActiveScenePackage,
                /// which is a separate property.
                /// </summary>
                public static void GoToMorta(PlayerCharacterEnum selected_player, MortaPlacesEnum place)
                {
                    var game_mgr = GameManagerComponent.sSingleton;
                    GoToMorta(selected_player, place, game_mgr.pScenePackage);
                }

                /// <summary>
                /// Same sequence as the overload above but leaves the selected character unchanged.
                /// </summary>
                public static void GoToMorta(ScenePackage scene_package, MortaPlacesEnum place)
                {
                    GameFlowInterface.Push_GameStartRequested(scene_package, place);
                    GameFlowInterface.Push_HidingCharacterSelectMenuRequested();
                    GameManagerComponent.sSingleton.Save();
                }

                /// <summary>
                /// Defaults the package to game_mgr.pScenePackage and keeps the current character.
                /// </summary>
                public static void GoToMorta(MortaPlacesEnum place)
                {
                    var game_mgr = GameManagerComponent.sSingleton;
                    GoToMorta(game_mgr.pScenePackage, place);
                }

                public static void RequestStartScreen()
                {
                    GameFlowInterface.Push_HomeStartScreenRequested();
                }

                public static void RequestSplashScreen()
                {
                    GameFlowInterface.Push_HomeSplashScreenRequested();
                }

                public static void RequestDayPass(DayPassSequenceStateEnum state)
                {
                    GameFlowInterface.Push_HomeDayPassRequested(state);
                }

                public static void RequestHomeCutscene()
                {
                    GameFlowInterface.Push_HomeCutsceneRequested();
                }

                public static void RequestMorning(bool set_idles)
                {
                    GameFlowInterface.Push_HomeMorningRequested(set_idles);
                }

                public static void ShowPotionMenu()
                {
                    var cam_mgr = CameraManagerComponent.sSingleton;
                    var home_man = HomeLoiteringManager.sSingleton;

                    GameFlowInterface.Push_ShowingPotionMenuRequested(null);
                }

                public static void ShowWorkshopMenu()
                {
                    GameFlowInterface.Push_ShowingWorkshopMenuRequested();
                }

                public static void HideWorkshopMenu()
                {
                    GameFlowInterface.Push_HidingWorkshopMenuRequested();
                }

                public static void ShowCharacterSelectionMenu(MortaPlacesEnum place)
                {
                    var cam_mgr = CameraManagerComponent.sSingleton;
                    var home_man = HomeLoiteringManager.sSingleton;

                    GameFlowInterface.Push_ShowingCharacterSelectMenuRequested(place, null);
                }

                public static void HideCharacterSelectMenu()
                {
                    GameFlowInterface.Push_HidingCharacterSelectMenuRequested();
                }

                /// <summary>
                /// Guards the narration manager's BeforeLoadingHome so it runs once. The flag is
                /// set only after that call returns, so if the call throws, the next call tries
                /// again.
                /// </summary>
                public static void PushBeforeLoadingHome()
                {
                    if (!is_before_loading_home_pushed_)
                    {
                        var narration_mgr = NarrationManagerComponent.sSingleton;
                        narration_mgr.BeforeLoadingHome();
                        is_before_loading_home_pushed_ = true;
                    }
                }
    
                /// <summary>
                /// Unlike PushBeforeLoadingHome, this has no guard and forwards to the narration
                /// manager on every call.
                /// </summary>
                public static void PushEnteringHomeInitialState()
                {
                    var narration_mgr = NarrationManagerComponent.sSingleton;
                    narration_mgr.EnteringHomeInitialState();
                }

                /// <summary>
                /// Allows PushBeforeLoadingHome to call BeforeLoadingHome again on its next call.
                /// </summary>
                public static void ResetIsBeforeLoadingHomePushed()
                {
                    is_before_loading_home_pushed_ = false;
                }
            }

            public static class Playing
            {
                /// <summary>
                /// Saves before queuing SCENE_DONE, so progress is stored even if handling of the
                /// next-level event changes state afterwards.
                /// </summary>
                public static void LevelFinished(string session_end_window_message, bool skip_session_end_window)
                {
                    GameManagerComponent.sSingleton.Save();

                    LoadNextLevel(session_end_window_message, skip_session_end_window);
                }

                /// <summary>
                /// Does nothing unless the game manager is in GameModeEnum.GameMode. Otherwise it
                /// tells narration, queues SCENE_FAIL, records the death in profile stats for the
                /// active player and saves, in that order.
                /// </summary>
                public static void PlayerDied()
                {
                    if (GameManagerComponent.sSingleton.pMode == GameModeEnum.GameMode)
                    {
                        var narr_mgr = NarrationManagerComponent.sSingleton;
                        narr_mgr.PlayerDied();

                        GameFlowInterface.Push_PlayerDied();

                        // The active player is read after SCENE_FAIL is pushed; the push only
                        // queues the event, so this is still the player who died.
                        var player_enum = GameManagerComponent.sSingleton.GetActivePlayerEnum();
                        var pdata = ProfileDataComponent.sSingleton;
                        pdata.pStats.AvatarDied(player_enum);
                        GameManagerComponent.sSingleton.Save();
                    }
                }

                /// <summary>
                /// Private to Playing and separate from Morta.LoadNextLevel: it only pushes
                /// SCENE_DONE and does not advance the scene package itself.
                /// </summary>
                static void LoadNextLevel(string session_end_window_message, bool skip_session_end_window)
                {
                    GameFlowInterface.Push_NextLevelRequested(session_end_window_message, skip_session_end_window);
                }

                /// <summary>
                /// Pushes RUN_FAILED; unlike PlayerDied it checks no mode and neither saves nor
                /// records stats.
                /// </summary>
                public static void RestartLevel()
                {
                    GameFlowInterface.Push_RestartLevelRequested();
                }
            }
        }
    }
}
