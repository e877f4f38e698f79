/*
 * Packs narrative notifications into object arrays for an HFSM and unpacks them on the receiving
 * side. Each Push method sends an array whose slot 0 is a ProceduralEventNotificationEnum value
 * and whose later slots hold that event's arguments in a fixed order. CheckNotification reads slot
 * 0, casts the other slots back to their types, and calls the matching method on one of two
 * supporters. DORMANT_ values go to the dormant supporter and all others go to the active one. A
 * Push method and its switch case must agree on slot order and types, so changing one means
 * changing the other.
 */
using Priterix.LevelGeneration;
using Valrarel.Handle;
using ZenraRen;
using Priterix.King;
using Priterix.Morta;
using Valrarel.Pool;
using Valrarel;
using System;
using System.Collections.Generic;
using Priterix.CameraManager;
using Priterix.Objects;
using Valrarel.FMOD;
using Priterix.Player;
using UnityEngine;
using Priterix.Home;
namespace Priterix.Narrative
{
	public static class NarrativeEventTranslatorUtility
	{
		/// <summary>
		/// Dispatches one notification array. The array must be non-empty and hold an enum in slot
		/// 0. Value-type slots are unboxed and throw if they hold something else, while reference
		/// slots use as-casts, which pass null on to the supporter for a wrong type. Enum values
		/// not listed in the switch are ignored. Each event touches only the supporter for its
		/// kind, so the other supporter is never used for it.
		/// </summary>
		public static void CheckNotification(object[] notification_parameters, IActiveNarrativeEventSupporter active_event_supporter, IDormantNarrativeEventSupporter dormant_narrative_supporter)
		{
			// This is an unboxing cast, so slot 0 must hold a boxed
			// ProceduralEventNotificationEnum, which is where every Push method here puts it.
			ProceduralEventNotificationEnum notification = (ProceduralEventNotificationEnum) notification_parameters[0];
			switch (notification)
			{
				case ProceduralEventNotificationEnum.BEFORE_LOADING_SCENE:		
					// Slot 1 holds the scene package written by
					// Push_BeforeLoadingScene_Notification.
					ScenePackage scene_package = notification_parameters[1] as ScenePackage;
					active_event_supporter.NotifyBeforeLoadingScene(scene_package);
					break;
				
				// Dormant counterpart of the case above. It has the same layout but is sent by
				// Push_BeforeLoadingScene_DormantNotification and goes to the dormant supporter.
				case ProceduralEventNotificationEnum.DORMANT_BEFORE_LOADING_SCENE:		
					ScenePackage dormant_scene_package = notification_parameters[1] as ScenePackage;
					dormant_narrative_supporter.DormantNotifyBeforeLoadingScene(dormant_scene_package);
					break;
				
				case ProceduralEventNotificationEnum.CREATING_MATRIX:		
					// Matrix creation uses three slots: 1 holds the design parameters, 2 the scene
					// package, and 3 the level designer, in the order
					// Push_CreatingMatrix_Notification writes them.
					LevelDesignParameters level_design_parameters = notification_parameters[1] as LevelDesignParameters;
					ScenePackage creating_matrix_scene_package = notification_parameters[2] as ScenePackage;
					LevelDesigner level_designer = notification_parameters[3] as LevelDesigner;
				
					active_event_supporter.NotifyCreatingMatrix(level_design_parameters, creating_matrix_scene_package, level_designer);
					break;
				
				case ProceduralEventNotificationEnum.DORMANT_CREATING_MATRIX:		
					// Same three-slot layout as CREATING_MATRIX, filled by
					// Push_CreatingMatrix_DormantNotification.
					LevelDesignParameters dormant_level_design_parameters = notification_parameters[1] as LevelDesignParameters;
					ScenePackage dormant_creating_matrix_scene_package = notification_parameters[2] as ScenePackage;
					LevelDesigner dormant_level_designer = notification_parameters[3] as LevelDesigner;
				
					dormant_narrative_supporter.DormantNotifyCreatingMatrix(dormant_level_design_parameters, dormant_creating_matrix_scene_package, dormant_level_designer);
					break;
				
				case ProceduralEventNotificationEnum.LEVEL_FINISHED:		
					// Slot 1 is cast inline, and a non-ScenePackage value arrives at the supporter
					// as null.
					active_event_supporter.NotifyLevelFinished(notification_parameters[1] as ScenePackage);
					break;
				
				case ProceduralEventNotificationEnum.PLAYER_DIED:		
					// This event has no payload, so the array holds only slot 0.
					active_event_supporter.NotifyPlayerDied();
					break;
				
				case ProceduralEventNotificationEnum.UNLOADING_LEVEL:		
					// The value is unboxed, so slot 1 must hold a SceneExitModeEnum. A null or any
					// other type there throws instead of passing through.
					SceneExitModeEnum exit_mode_enum = (SceneExitModeEnum) notification_parameters[1];
					active_event_supporter.NotifyUnloadingLevel(exit_mode_enum);
					break;
				
				case ProceduralEventNotificationEnum.BEFORE_STARTING_PLACE_LEVELS:		
					ScenePackage place_scene_package = notification_parameters[1] as ScenePackage;
					active_event_supporter.NotifyBeforeStartingPlaceLevels(place_scene_package);
					break;
				
				case ProceduralEventNotificationEnum.DORMANT_BEFORE_STARTING_PLACE_LEVELS:		
					ScenePackage dormant_place_scene_package = notification_parameters[1] as ScenePackage;
					dormant_narrative_supporter.DormantNotifyBeforeStartingPlaceLevels(dormant_place_scene_package);
					break;
				
				case ProceduralEventNotificationEnum.PLACE_LEVELS_FINISHED:		
					// Slot 1 is unboxed straight into the call, so it must be a MortaPlacesEnum.
					active_event_supporter.NotifyPlaceLevelsFinished((MortaPlacesEnum) notification_parameters[1]);
					break;
				
				case ProceduralEventNotificationEnum.SESSION_END_BUTTON_CLICKED:		
					// Two value slots are read here: the place from slot 1 and the finish reason
					// from slot 2, which is the order Push_SessionEndButtonClicked_Notification
					// writes them.
					active_event_supporter.NotifySessionEndButtonClicked((MortaPlacesEnum) notification_parameters[1], (GameRunFinishReasonEnum) notification_parameters[2]);
					break;
				
				case ProceduralEventNotificationEnum.DELIVER_MESSAGE:		
					// Slot 1 is itself an object array. It is passed on whole, not flattened into
					// this array.
					object[] contents = notification_parameters[1] as object[];
					active_event_supporter.NotifyDeliverMessage(contents);
					break;
				
				case ProceduralEventNotificationEnum.ENTERING_HOME_INITIAL_STATE:		
					active_event_supporter.NotifyEnteringHomeInitialState();
					break;
				
				case ProceduralEventNotificationEnum.BEFORE_LOADING_HOME:		
					active_event_supporter.NotifyBeforeLoadingHome();
					break;
				
				case ProceduralEventNotificationEnum.DORMANT_BEFORE_LOADING_HOME:		
					dormant_narrative_supporter.DormantNotifyBeforeLoadingHome();
					break;
				
				case ProceduralEventNotificationEnum.HOME_MORNING_STARTED:		
					active_event_supporter.NotifyHomeMorningStarted();
					break;
				
				case ProceduralEventNotificationEnum.BEFORE_HOME_DAY_PASS_SET_STATE:		
					DayPassSequenceStateEnum day_pass_state = (DayPassSequenceStateEnum) notification_parameters[1];
					active_event_supporter.NotifyBeforeHomeDayPassStateSet(day_pass_state);
					break;
				
				case ProceduralEventNotificationEnum.BEFORE_HOME_START_SCREEN_STATE_SET:		
					StartScreenStateEnum start_screen_state = (StartScreenStateEnum) notification_parameters[1];
					active_event_supporter.NotifyBeforeHomeStartScreenStateSet(start_screen_state);
					break;
				
				case ProceduralEventNotificationEnum.LEAVING_HOME:		
					active_event_supporter.NotifyLeavingHome();
					break;
				
				case ProceduralEventNotificationEnum.DORMANT_LEAVING_HOME:		
					dormant_narrative_supporter.DormantNotifyLeavingHome();
					break;
				
				case ProceduralEventNotificationEnum.ENTERING_MORTA_MENU:		
					ScenePackage morta_scene_package = notification_parameters[1] as ScenePackage;
					active_event_supporter.NotifyEnteringMortaMenu(morta_scene_package);
					break;
				
				case ProceduralEventNotificationEnum.LOADING_HOME_ENTITIES:		
					// The supporter receives the very list instance the sender pushed, not a copy
					// made here.
					List<EntityEnum> entities = notification_parameters[1] as List<EntityEnum>;
					active_event_supporter.NotifyLoadingHomeEntities(entities);
					break;
				
				case ProceduralEventNotificationEnum.SHOWING_CHARACTER_SELECT_MENU:		
					// The list must be exactly List<PlayerCharacterEnum>, because a list of any
					// other element type gives null.
					List<PlayerCharacterEnum> players = notification_parameters[1] as List<PlayerCharacterEnum>;
					active_event_supporter.NotifyShowingCharacterSelectMenu(players);
					break;
				
				case ProceduralEventNotificationEnum.SHOWING_NEXT_MORTA_MENU_PLACES:		
					// The element type must match exactly: a list of pairs of any other types
					// casts to null.
					List<Valrarel.Pair<MortaPlacesEnum, Action>> places = notification_parameters[1] as List<Valrarel.Pair<MortaPlacesEnum, Action>>;
					active_event_supporter.NotifyShowingNextMortaMenuPlaces(places);
					break;
				
				case ProceduralEventNotificationEnum.GETTING_ACTIVE_OBJECTIVES:		
					// Like the other lists, this is the pusher's own instance, handed over
					// unchanged.
					List<string> active_objectives = notification_parameters[1] as List<string>;
					active_event_supporter.NotifyGettingActiveObjectives(active_objectives);
					break;
				
				case ProceduralEventNotificationEnum.GETTING_MENTAL_TEXT_PACKAGE:		
					// The container object is passed by reference, just as it came from
					// Push_GettingMentalTextPackage.
					ActiveMentalTextPackageContainer package_container = notification_parameters[1] as ActiveMentalTextPackageContainer;
					active_event_supporter.NotifyGettingMentalTextPackage(package_container);
					break;
			}
		}
		/// <summary>
		/// Every Push method passes null as the first argument of PushNotification and builds the
		/// array in the slot order that CheckNotification reads for that enum value.
		/// </summary>
		public static void Push_BeforeLoadingScene_DormantNotification(HFSMComponent hfsm, ScenePackage scene_package) {
			hfsm.PushNotification(null, new object[] {ProceduralEventNotificationEnum.DORMANT_BEFORE_LOADING_SCENE, scene_package});
		}
		/// <summary>
		/// The argument order sets slots 1 to 3, and the DORMANT_CREATING_MATRIX case reads them
		/// back in that same order.
		/// </summary>
		public static void Push_CreatingMatrix_DormantNotification(HFSMComponent hfsm, LevelDesignParameters level_design_parameters, ScenePackage scene_package, LevelDesigner level_designer) {
			hfsm.PushNotification(null, new object[] {ProceduralEventNotificationEnum.DORMANT_CREATING_MATRIX, level_design_parameters, scene_package, level_designer});
		}
		public static void Push_BeforeStartingPlaceLevels_DormantNotification(HFSMComponent hfsm, ScenePackage scene_package) {
			hfsm.PushNotification(null, new object[] {ProceduralEventNotificationEnum.DORMANT_BEFORE_STARTING_PLACE_LEVELS, scene_package});
		}
		/// <summary>
		/// This is a single-slot array holding only the enum, and its case calls the supporter with
		/// no arguments.
		/// </summary>
		public static void Push_BeforeLoadingHome_DormantNotification(HFSMComponent hfsm) {
			hfsm.PushNotification(null, new object[] {ProceduralEventNotificationEnum.DORMANT_BEFORE_LOADING_HOME});
		}
		public static void Push_LeavingHome_DormantNotification(HFSMComponent hfsm) {
			hfsm.PushNotification(null, new object[] {ProceduralEventNotificationEnum.DORMANT_LEAVING_HOME});
		}
		/// <summary>
		/// The non-dormant Push methods mirror the dormant ones with identical layouts and differ
		/// only in the enum value in slot 0.
		/// </summary>
		public static void Push_BeforeLoadingScene_Notification(HFSMComponent hfsm, ScenePackage scene_package) {
			hfsm.PushNotification(null, new object[] {ProceduralEventNotificationEnum.BEFORE_LOADING_SCENE, scene_package});
		}
		public static void Push_CreatingMatrix_Notification(HFSMComponent hfsm, LevelDesignParameters level_design_parameters, ScenePackage scene_package, LevelDesigner level_designer) {
			hfsm.PushNotification(null, new object[] {ProceduralEventNotificationEnum.CREATING_MATRIX, level_design_parameters, scene_package, level_designer});
		}
		public static void Push_LevelFinished_Notification(HFSMComponent hfsm, ScenePackage scene_package) {
			hfsm.PushNotification(null, new object[] {ProceduralEventNotificationEnum.LEVEL_FINISHED, scene_package});
		}
		public static void Push_PlayerDied_Notification(HFSMComponent hfsm) {
			hfsm.PushNotification(null, new object[] {ProceduralEventNotificationEnum.PLAYER_DIED});
		}
		/// <summary>
		/// The enum argument is boxed into slot 1 and unboxed again in the UNLOADING_LEVEL case.
		/// </summary>
		public static void Push_UnloadingLevel_Notification(HFSMComponent hfsm, SceneExitModeEnum exit_mode) {
			hfsm.PushNotification(null, new object[] {ProceduralEventNotificationEnum.UNLOADING_LEVEL, exit_mode});
		}
		public static void Push_BeforeStartingPlaceLevels_Notification(HFSMComponent hfsm, ScenePackage scene_package) {
			hfsm.PushNotification(null, new object[] {ProceduralEventNotificationEnum.BEFORE_STARTING_PLACE_LEVELS, scene_package});
		}
		/// <summary>
		/// The finished place is boxed into slot 1 and unboxed in the PLACE_LEVELS_FINISHED case.
		/// </summary>
		public static void Push_PlaceLevelsFinished_Notification(HFSMComponent hfsm, MortaPlacesEnum finished_place) {
			hfsm.PushNotification(null, new object[] {ProceduralEventNotificationEnum.PLACE_LEVELS_FINISHED, finished_place});
		}
		/// <summary>
		/// The place goes into slot 1 and the reason into slot 2, and both are unboxed on receipt.
		/// </summary>
		public static void Push_SessionEndButtonClicked_Notification(HFSMComponent hfsm, MortaPlacesEnum place, GameRunFinishReasonEnum run_finish_reason) {
			hfsm.PushNotification(null, new object[] {ProceduralEventNotificationEnum.SESSION_END_BUTTON_CLICKED, place, run_finish_reason});
		}
		/// <summary>
		/// The contents array becomes a single element in slot 1, not extra slots of this array.
		/// </summary>
		public static void Push_DeliverMessage_Notification(HFSMComponent hfsm, object[] contents) {
			hfsm.PushNotification(null, new object[] {ProceduralEventNotificationEnum.DELIVER_MESSAGE, contents});
		}
		public static void Push_EnteringHomeInitialState_Notification(HFSMComponent hfsm) {
			hfsm.PushNotification(null, new object[] {ProceduralEventNotificationEnum.ENTERING_HOME_INITIAL_STATE});
		}
		public static void Push_BeforeLoadingHome_Notification(HFSMComponent hfsm) {
			hfsm.PushNotification(null, new object[] {ProceduralEventNotificationEnum.BEFORE_LOADING_HOME});
		}
		public static void Push_HomeMorningStarted_Notification(HFSMComponent hfsm) {
			hfsm.PushNotification(null, new object[] {ProceduralEventNotificationEnum.HOME_MORNING_STARTED});
		}
		/// <summary>
		/// The state goes into slot 1 and is unboxed as DayPassSequenceStateEnum by its case.
		/// </summary>
		public static void Push_BeforeHomeDayPassStateSet_Notification(HFSMComponent hfsm, DayPassSequenceStateEnum state) {
			hfsm.PushNotification(null, new object[] {ProceduralEventNotificationEnum.BEFORE_HOME_DAY_PASS_SET_STATE, state});
		}
		/// <summary>
		/// The state goes into slot 1 and is unboxed as StartScreenStateEnum by its case.
		/// </summary>
		public static void Push_BeforeHomeStartScreenStateSet_Notification(HFSMComponent hfsm, StartScreenStateEnum state) {
			hfsm.PushNotification(null, new object[] {ProceduralEventNotificationEnum.BEFORE_HOME_START_SCREEN_STATE_SET, state});
		}
		public static void Push_LeavingHome_Notification(HFSMComponent hfsm) {
			hfsm.PushNotification(null, new object[] {ProceduralEventNotificationEnum.LEAVING_HOME});
		}
		public static void Push_EnteringMortaMenu_Notification(HFSMComponent hfsm, ScenePackage scene_package) {
			hfsm.PushNotification(null, new object[] {ProceduralEventNotificationEnum.ENTERING_MORTA_MENU, scene_package});
		}
		/// <summary>
		/// The list is stored by reference in slot 1.
		/// </summary>
		public static void Push_LoadingHomeEntities_Notification(HFSMComponent hfsm, List<EntityEnum> entities) {
			hfsm.PushNotification(null, new object[] {ProceduralEventNotificationEnum.LOADING_HOME_ENTITIES, entities});
		}
		public static void Push_ShowingCharacterSelectMenu_Notification(HFSMComponent hfsm, List<PlayerCharacterEnum> players) {
			hfsm.PushNotification(null, new object[] {ProceduralEventNotificationEnum.SHOWING_CHARACTER_SELECT_MENU, players});
		}
		/// <summary>
		/// The receiving case casts to List&lt;Valrarel.Pair&lt;MortaPlacesEnum, Action&gt;&gt;, so
		/// the list must be of exactly that type.
		/// </summary>
		public static void Push_ShowingNextMortaMenuPlaces_Notification(HFSMComponent hfsm, List<Pair<MortaPlacesEnum, Action>> places) {
			hfsm.PushNotification(null, new object[] {ProceduralEventNotificationEnum.SHOWING_NEXT_MORTA_MENU_PLACES, places});
		}
		/// <summary>
		/// Same layout as the others, with the list in slot 1, which the GETTING_ACTIVE_OBJECTIVES
		/// case hands to the active supporter.
		/// </summary>
		public static void Push_GettingActiveObjectives(HFSMComponent hfsm, List<string> active_objectives) {
			hfsm.PushNotification(null, new object[] {ProceduralEventNotificationEnum.GETTING_ACTIVE_OBJECTIVES, active_objectives});
		}
		/// <summary>
		/// Slot 1 carries the container, which the GETTING_MENTAL_TEXT_PACKAGE case casts back and
		/// forwards.
		/// </summary>
		public static void Push_GettingMentalTextPackage(HFSMComponent hfsm, ActiveMentalTextPackageContainer package_container) {
			hfsm.PushNotification(null, new object[] {ProceduralEventNotificationEnum.GETTING_MENTAL_TEXT_PACKAGE, package_container});
		}
	}
}
