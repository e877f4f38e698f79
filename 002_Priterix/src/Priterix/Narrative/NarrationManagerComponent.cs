/*
 * The game flow's single entry point for narrative notifications. Each call is handed on first to
 * the dormant procedural events (ProceduralEventStaticDataContainer), which may wake up and join
 * the active ones, then to the active procedural events (SollaDorComponent). Objectives and mental
 * text packages are gathered from the active events on request.
 */
using System.Collections.Generic;
using UnityEngine;
using Valrarel.Data;
using Priterix.Home;
using Priterix.King;
using Priterix.LevelGeneration;
using Priterix.Morta;
using Priterix.SollaDor;

namespace Priterix.Narrative
{
	public class NarrationManagerComponent : MonoBehaviour
	{
		#region Properties

		public static NarrationManagerComponent sSingleton { get; private set; }

		private ProceduralEventStaticDataContainer pDormantSupporter
		{
			get { return ProceduralEventStaticDataContainer.sSingleton; }
		}

		// The game's save holds the active events with the narration manager: a load fills SollaDor's list in place, so
		// the setter has nothing to do.
		[MementoField]
		private SollaDorComponent pActiveSupporter
		{
			get { return SollaDorComponent.sSingleton; }
			set { }
		}

		#endregion

		#region Unity messages

		void Awake()
		{
			sSingleton = this;
		}

		void OnDestroy()
		{
			if (sSingleton == this)
			{
				sSingleton = null;
			}
		}

		#endregion

		#region Level notifications

		public void CreatingMatrix(LevelDesignParameters level_design_parameters, ScenePackage scene_package, LevelDesigner level_designer)
		{
			if (pDormantSupporter != null) pDormantSupporter.DormantNotifyCreatingMatrix(level_design_parameters, scene_package, level_designer);
			if (pActiveSupporter != null) pActiveSupporter.NotifyCreatingMatrix(level_design_parameters, scene_package, level_designer);
		}

		public void BeforeStartingPlaceLevels(ScenePackage scene_package)
		{
			if (pDormantSupporter != null) pDormantSupporter.DormantNotifyBeforeStartingPlaceLevels(scene_package);
			if (pActiveSupporter != null) pActiveSupporter.NotifyBeforeStartingPlaceLevels(scene_package);
		}

		public void LevelFinished(ScenePackage scene_package)
		{
			if (pActiveSupporter != null) pActiveSupporter.NotifyLevelFinished(scene_package);
		}

		public void PlaceLevelsFinished(MortaPlacesEnum finished_place)
		{
			if (pActiveSupporter != null) pActiveSupporter.NotifyPlaceLevelsFinished(finished_place);
		}

		public void UnloadingLevels(SceneExitModeEnum exit_mode)
		{
			if (pActiveSupporter != null) pActiveSupporter.NotifyUnloadingLevel(exit_mode);
		}

		public void PlayerDied()
		{
			if (pActiveSupporter != null) pActiveSupporter.NotifyPlayerDied();
		}

		public void NotifySessionEndButtonClicked(MortaPlacesEnum place, GameRunFinishReasonEnum run_finish_reason)
		{
			if (pActiveSupporter != null) pActiveSupporter.NotifySessionEndButtonClicked(place, run_finish_reason);
		}

		/// <summary>
		/// Hands a quest message code (QuestMessageDeliverComponent) to the active events.
		/// </summary>
		public void DeliverMessage(int message_code)
		{
			if (pActiveSupporter != null) pActiveSupporter.NotifyDeliverMessage(new object[] { message_code });
		}

		#endregion

		#region Home notifications

		public void EnteringHomeInitialState()
		{
			if (pDormantSupporter != null) pDormantSupporter.DormantNotifyEnteringHomeInitialState();
			if (pActiveSupporter != null) pActiveSupporter.NotifyEnteringHomeInitialState();
		}

		public void BeforeLoadingHome()
		{
			if (pDormantSupporter != null) pDormantSupporter.DormantNotifyBeforeLoadingHome();
			if (pActiveSupporter != null) pActiveSupporter.NotifyBeforeLoadingHome();
		}

		public void HomeMorningStarted()
		{
			if (pActiveSupporter != null) pActiveSupporter.NotifyHomeMorningStarted();
		}

		public void BeforeHomeDayPassStateSet(DayPassSequenceStateEnum state)
		{
			if (pActiveSupporter != null) pActiveSupporter.NotifyBeforeHomeDayPassStateSet(state);
		}

		public void BeforeHomeStartScreenStateSet(StartScreenStateEnum state)
		{
			if (pActiveSupporter != null) pActiveSupporter.NotifyBeforeHomeStartScreenStateSet(state);
		}

		public void LoadingHomeEntities(List<EntityEnum> entities)
		{
			if (pActiveSupporter != null) pActiveSupporter.NotifyLoadingHomeEntities(entities);
		}

		public void LeavingHome()
		{
			if (pDormantSupporter != null) pDormantSupporter.DormantNotifyLeavingHome();
			if (pActiveSupporter != null) pActiveSupporter.NotifyLeavingHome();
		}

		#endregion

		#region Queries

		/// <summary>
		/// The objectives of the active events, in the order they add them.
		/// </summary>
		public List<string> GetObjectives()
		{
			List<string> objectives = new List<string>();
			if (pActiveSupporter != null) pActiveSupporter.NotifyGettingActiveObjectives(objectives);
			return objectives;
		}

		/// <summary>
		/// A new container filled by the active events with the mental text packages they offer.
		/// </summary>
		public ActiveMentalTextPackageContainer GetActiveMentalTextPackageContainer()
		{
			ActiveMentalTextPackageContainer container = new ActiveMentalTextPackageContainer();
			if (pActiveSupporter != null) pActiveSupporter.NotifyGettingMentalTextPackage(container);
			return container;
		}

		#endregion
	}
}
