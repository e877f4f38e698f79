/*
 * Singleton holder for main-story scene data that implements IActiveNarrativeEventSupporter. Awake
 * publishes the instance and caches the HFSMProceduralEvent on the same GameObject. Every
 * notification handler is empty except NotifyEnteringHomeInitialState, which plays the wind portal
 * active-state sequence once the WindTemple place is unlocked.
 */
using UnityEngine;
using Priterix.GameManager;
using Priterix.CameraManager;
using Valrarel.Handle;
using Priterix.Home;
using Priterix.Player;
using Priterix.Morta;
using Priterix.Narrative;
using Priterix.Utilities;
using System.Collections.Generic;
using Priterix.SollaDor;
using Priterix.LevelGeneration;
using Priterix.King;
using Priterix.AI;
using ZenraRen;
using Valrarel.Utilities;

#pragma warning disable 162,219,414

namespace Priterix.SollaDor
{
    public class MainStoryData : MonoBehaviour, IActiveNarrativeEventSupporter
	{
		private HFSMProceduralEvent procedural_event_;

		/// <summary>
		/// Set in Awake without a check for an existing instance, so the last instance to wake
		/// replaces any earlier one.
		/// </summary>
		public static MainStoryData sSingleton { get; private set; }
		
		[SerializeField]
		private SequenceAsset wind_portal_active_state_;
		[SerializeField]
		private SequenceAsset forest_portal_active_state_;
		[SerializeField]
		private SequenceAsset magma_portal_active_state_;
		[SerializeField]
		private SequenceAsset temple_portal_active_state_;
		
		void Awake()
		{
			sSingleton = this;
			// Expects an HFSMProceduralEvent on the same GameObject; GetComponent returns null if
			// there is none.
			procedural_event_ = GetComponent<HFSMProceduralEvent>();
		}
		
		public void NotifyBeforeLoadingScene(ScenePackage scene_package)
		{
		}
		
		public void NotifyCreatingMatrix(LevelDesignParameters level_design_parameters, ScenePackage scene_package, LevelDesigner level_designer)
		{
		}
		
		public void NotifyLevelFinished(
				ScenePackage scene_package)
		{
		}
		
		public void NotifyPlayerDied()
		{
		}
		
		public void NotifyUnloadingLevel(SceneExitModeEnum exit_mode)
		{
		}
		
		public void NotifyBeforeStartingPlaceLevels(
				ScenePackage scene_package)
		{
		}
		
		public void NotifyPlaceLevelsFinished(
				MortaPlacesEnum finished_place)
		{
		}
		
		public void NotifySessionEndButtonClicked(MortaPlacesEnum place, GameRunFinishReasonEnum run_finish_reason)
		{
		}
		
		public void NotifyDeliverMessage(
			object[] contents)
		{
		}
		
		public void NotifyEnteringHomeInitialState()
		{
			ProfileDataComponent pdc = ProfileDataComponent.sSingleton;
			// Checked each time home's initial state is entered, so the sequence starts again on
			// every entry while WindTemple stays unlocked.
			if (pdc.IsPlaceUnlocked(MortaPlacesEnum.WindTemple))
				CinematicUtility.StartSequence(wind_portal_active_state_);
		}
		
		public void NotifyBeforeLoadingHome()
		{
		}
		
		public void NotifyHomeMorningStarted()
		{
		}
		
		public void NotifyBeforeHomeDayPassStateSet(DayPassSequenceStateEnum state)
		{
		}
		
		public void NotifyBeforeHomeStartScreenStateSet(StartScreenStateEnum state)
		{
		}
		
		public void NotifyLeavingHome()
		{
		}
		
		public void NotifyEnteringMortaMenu(
			ScenePackage scene_package)
		{
		}

		public void NotifyLoadingHomeEntities(List<EntityEnum> entities)
		{
		}
		
		public void NotifyShowingCharacterSelectMenu(List<PlayerCharacterEnum> players)
		{
		}
		
		public void NotifyShowingNextMortaMenuPlaces(List<Valrarel.Pair<MortaPlacesEnum, System.Action>> places)
		{
		}
		
		public void NotifyGettingActiveObjectives(List<string> active_objectives)
		{
		}
		
		public void NotifyGettingMentalTextPackage(ActiveMentalTextPackageContainer package_container)
		{
		}
	}
}
