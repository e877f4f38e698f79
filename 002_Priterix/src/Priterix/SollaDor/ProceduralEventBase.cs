/*
 * Base for procedural narrative events. It carries the handle asset the event came from, gates
 * logging on a serialized verbose flag, and implements both supporter interfaces with empty
 * virtual hooks that subclasses override. Active hooks are named Notify and dormant hooks
 * DormantNotify. In the lifecycle, Created sets up a new event, Loaded runs only after a
 * successful memento load, and Unloading runs just before SollaDorComponent drops the event.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Valrarel;
using Valrarel.Data;
using Valrarel.Handle;
using Priterix.LevelGeneration;
using Priterix.Morta;
using Priterix.King;
using Priterix.Home;
using Priterix.Player;
using Priterix.Narrative;
using Valrarel.Utilities;
using UnityEngine;

namespace Priterix.SollaDor
{
	[LightComponent]
	[CustomDataMemento (typeof(ProceduralEventDataMemento))]
	public abstract class ProceduralEventBase : MonoBehaviour, IDataMementoCallbackReciever, IActiveNarrativeEventSupporter, IDormantNarrativeEventSupporter
	{
		[SerializeField] private bool general_verbose_ = false;

		// NOTE(team): Return your name
		public abstract string			GetName();

		public bool 								pGeneralVerbose 		{get {return general_verbose_;} }
		
		/// <summary>
		/// Null until SetHandle is called, and subclasses read pHandle.pGUID as their identity for
		/// busy flags and save records.
		/// </summary>
		public ProceduralEventHandleAsset 	pHandle 					{ get; private set; }


		public void SetHandle (ProceduralEventHandleAsset procedural_narrative_handle)
		{
			pHandle = procedural_narrative_handle;
		}

		/// <summary>
		/// Calls Unloading first so the subclass can finish its teardown, such as writing a save
		/// record, before SollaDorComponent unloads it.
		/// </summary>
		public void Unload()
		{
			Unloading();
			SollaDorComponent.sSingleton.UnloadActiveProceduralNarrative(this);
		}

		/// <summary>
		/// Does nothing unless general_verbose_ is set. Otherwise it logs "[name] text", with the
		/// object name colored orange and the parameters passed to LogUtility.Highlight.
		/// </summary>
		public void Log (string log_text, params object[] parameters)
		{
			if (general_verbose_)
			{
				StringBuilder log = new StringBuilder();
				AppendStateName(log);
				log.Append(" ");
				log.Append(log_text);
				Debug.Log(LogUtility.Highlight(log.ToString(), "orange", parameters));
			}
		}

		protected void AppendStateName (StringBuilder log)
		{
			// Uses the object's name rather than any state value, wraps it in brackets, and
			// appends it to log in orange.
			StringBuilder name = new StringBuilder();
			name.Append("[");
			name.Append(base.name);
			name.Append("]");
			StringUtility.AppendWithColor(log, name.ToString(), "orange");
		}

		public virtual void Created()
		{
		}

		protected virtual void Loaded()
		{
		}

		protected virtual void Unloading()
		{
		}

		/// <summary>
		/// A failed load leaves Loaded uncalled, so a subclass never re-applies state it didn't get
		/// back.
		/// </summary>
		public virtual void MementoLoadFailed()
		{
		}

		public virtual void MementoLoadDone(DataMementoBase memento)
		{
			// Bridges the memento callback to the subclass's Loaded hook.
			Loaded();
		}

		public virtual void BeforeCreatingMemento()
		{
		}

		public virtual void AfterMementoCreated(DataMementoBase memento)
		{
		}

		public virtual void NotifyBeforeLoadingScene (ScenePackage scene_package) {}
		public virtual void NotifyCreatingMatrix (LevelDesignParameters level_design_parameters, ScenePackage scene_package, LevelDesigner level_designer) {}
		public virtual void NotifyLevelFinished (ScenePackage scene_package) {}
		public virtual void NotifyPlayerDied () {}
		public virtual void NotifyUnloadingLevel (SceneExitModeEnum exit_mode) {}

		public virtual void NotifyBeforeStartingPlaceLevels (ScenePackage scene_package) {}
		public virtual void NotifyPlaceLevelsFinished (MortaPlacesEnum finished_place) {}
		public virtual void NotifySessionEndButtonClicked (MortaPlacesEnum place, GameRunFinishReasonEnum run_finish_reason) {}
		public virtual void NotifyDeliverMessage (object[] contents) {}

		public virtual void NotifyEnteringHomeInitialState () {}
		public virtual void NotifyBeforeLoadingHome () {}
		public virtual void NotifyHomeMorningStarted () {}
		public virtual void NotifyEnteringMortaMenu (ScenePackage scene_package) {}
		public virtual void NotifyLeavingHome () {}
		public virtual void NotifyLoadingHomeEntities (List<EntityEnum> entities) {}
		public virtual void NotifyShowingCharacterSelectMenu (List<PlayerCharacterEnum> players) {}
		public virtual void NotifyShowingNextMortaMenuPlaces (List<Pair<MortaPlacesEnum, Action> > places) {}
		public virtual void NotifyBeforeHomeDayPassStateSet (DayPassSequenceStateEnum state) {}
		public virtual void NotifyBeforeHomeStartScreenStateSet (StartScreenStateEnum state) {}
		public virtual void NotifyGettingActiveObjectives (List<string> active_objectives) {}
		public virtual void NotifyGettingMentalTextPackage (ActiveMentalTextPackageContainer package_container) {}

		public virtual void DormantNotifyBeforeLoadingScene (ScenePackage scene_package) {}
		public virtual void DormantNotifyCreatingMatrix (LevelDesignParameters level_design_parameters, ScenePackage scene_package, LevelDesigner level_designer) {}
		public virtual void DormantNotifyBeforeStartingPlaceLevels (ScenePackage scene_package) {}

		public virtual void DormantNotifyBeforeLoadingHome () {}
		public virtual void DormantNotifyLeavingHome () {}
		public virtual void DormantNotifyEnteringHomeInitialState () {}
	}
}
