/*
 * Picks and plays one-off home cutscenes. While dormant, before home loads and only if home is not
 * busy, it first tries the conditional events; only when none qualifies does it roll the
 * non-conditional chance and draw from the regular list. Activation marks home as busy and stores
 * the chosen list and index on the activated instance. When the day pass reaches the chosen
 * event's state, the sequence plays, the busy flag is cleared, the event unloads and a Morning day
 * pass is requested. Unloading writes a save record that gives the event zero chance in later
 * draws.
 */
using UnityEngine;
using Valrarel.Utilities;
using System.Collections.Generic;
using Priterix.Utilities;
using Priterix.Narrative;
using Valrarel.Data;
using Priterix.Home;
using Priterix.GameManager;
using Priterix.Player;
using Priterix.LevelGeneration;
using Priterix.Castle;
using Priterix.Inventory;
using Priterix.King;

#pragma warning disable 162,219,414

namespace Priterix.SollaDor
{
	public class HomeProceduralNarrativeComponent : ProceduralEventBase
	{
		[SerializeField]
		private StatNodeReference non_conditional_active_chance_;
		[SerializeField]
		private List<ConditionalHomeEventData> conditional_datas_;
		[SerializeField]
		private List<HomeEventData> datas_;

		private int selected_data_index_;
		/// <summary>
		/// Selects which list selected_data_index_ points into: conditional_datas_ when true,
		/// datas_ when false.
		/// </summary>
		private bool is_selected_event_conditional_;

		private HomeEventData GetCurrentData()
		{
			if (is_selected_event_conditional_)
				return conditional_datas_[selected_data_index_];
			return datas_[selected_data_index_];
		}
		
		public override string GetName()
		{
			string ret = "HomeCutscene";
			// Created sets the index to -1, which here means no selection, so the name is just
			// HomeCutscene; after a selection the data name is appended, as in HomeCutscene:name.
			if (selected_data_index_ >= 0)
				ret = ret + ":" + GetCurrentData().pDataName;
			return ret;
		}

		protected override void Unloading()
		{
			ProceduralNarrativeUtility.CreateProceduralNarrativeSaveRecord(GetCurrentData().pSequenceAsset.pGUID);
		}
		
		public override void Created()
		{
			base.Created();
			selected_data_index_ = -1;
		}
		
		/// <summary>
		/// An entry gets a chance only if its sequence has no save record and its condition holds.
		/// For example, if the first entry was already seen, the second fails its condition and the
		/// third has chance 0.3, actives is [0, 0, 0.3] and only the third can be drawn. When every
		/// value is 0, this returns -1 without drawing.
		/// </summary>
		private static int SelectRandomConditionalData(List<ConditionalHomeEventData> conditional_datas)
		{
			bool any_valid = false;
			List<float> actives = new List<float>();
			for (int i = 0; i < conditional_datas.Count; ++i)
			{
				float value = 0.0f;
				if (ProceduralNarrativeUtility.QueryData(conditional_datas[i].pSequenceAsset.pGUID) == null &&
					conditional_datas[i].CheckCondition())
					value = conditional_datas[i].pActiveChance.GetValue();
				actives.Add(value);
				if (value > 0.0f)
					any_valid = true;
			}
			if (any_valid)
				return RandomUtility.GetRandomIndexByIndipendentChances(actives);
			return -1;
		}

		private static int SelectRandomData(List<HomeEventData> datas)
		{
			List<float> actives = new List<float>();
			// Seen entries get chance 0. The draw runs even when every chance is 0, and the caller
			// treats -1 as no unseen events left.
			for (int i = 0; i < datas.Count; ++i)
				if (ProceduralNarrativeUtility.QueryData(datas[i].pSequenceAsset.pGUID) != null)
					actives.Add(0.0f);
				else
					actives.Add(datas[i].pActiveChance.GetValue());
			int ret = RandomUtility.GetRandomIndexByIndipendentChances(actives);
			return ret;
		}
		
		private void SetSelectedDataIndex(bool is_conditional, int index)
		{
			is_selected_event_conditional_ = is_conditional;
			selected_data_index_ = index;
		}

		private void ActivateHomeEvent(  int selected_index, bool is_selected_conditional)
		{
			ProceduralEventBase activated = ProceduralNarrativeUtility.Activate(this);
			ProfileDataComponent.sSingleton.SetHomeBusyState(pHandle.pGUID, true);
			(activated as HomeProceduralNarrativeComponent).SetSelectedDataIndex(is_selected_conditional, selected_index);
		}

		public override void NotifyLeavingHome()
		{
			ProfileDataComponent.sSingleton.SetHomeBusyState(pHandle.pGUID, false);
			SollaDorComponent.sSingleton.RemoveNarrative(this);
		}
		
		public override void NotifyBeforeHomeDayPassStateSet(DayPassSequenceStateEnum state)
		{
			HomeEventData data = GetCurrentData();
			if (state == data.pState)
			{
				CinematicUtility.StartSequenceAtHome(data.pSequenceAsset, data.pUseLastSelectedPlayers ? GameManagerComponent.sSingleton.GetLastSelectedPlayersEntityEnum() : null,
					(SequenceComponent sequence) =>
				{
					ProfileDataComponent.sSingleton.SetHomeBusyState(pHandle.pGUID, false);
					Unload();
					GameFlowInterface.Scenes.Home.RequestDayPass(DayPassSequenceStateEnum.Morning);
				});
			}
		}

		public override void DormantNotifyBeforeLoadingHome()
		{
			if (ProceduralNarrativeUtility.CheckHomeNotBusy(this, "ActivationAppearingCheck"))
			{
				int index = SelectRandomConditionalData(conditional_datas_);
				if (index != -1)
					ActivateHomeEvent(index, true);
				else
				if (ProceduralNarrativeUtility.CheckChance(this, non_conditional_active_chance_.GetValue(), "ActivationAppearingCheck"))
				{
					index = SelectRandomData(datas_);
					if (index != -1)
						ActivateHomeEvent(index, false);
					else Debug.LogWarning("No more unseen home events available.");
				}
			}
		}
	}
}
