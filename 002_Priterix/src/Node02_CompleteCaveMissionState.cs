/*
 * Drives one step of a procedural narrative event, covering home setup after the cave mission and
 * the wind opening cutscene. The first time home entities load, it replaces the entity list with a
 * fixed set and stores a profile record so later loads keep their own lists. A win in the Cave
 * raises a flag when the session-end button is clicked. The flag is held until the next
 * night-to-day pass at home, which plays the wind opening sequence. When that sequence completes,
 * it unlocks the Wind Temple, starts the portal idle sequence, requests the entering-home day pass
 * and moves the procedural event on to its next state.
 */
using Valrarel.Handle;
using ZenraRen;
using Priterix.GameManager;
using Priterix.UI;
using Priterix.King;
using Priterix.Inventory;
using Priterix.Player;
using Valrarel;
using Priterix.Utilities;
using Priterix.Narrative;
using Priterix.Home;
using System.Collections.Generic;
using Priterix.Enemy;
using Priterix.Morta;
using Priterix.LevelGeneration;
using Priterix.CameraManager;
using Valrarel.Events;
using Valrarel.DB;
using Priterix;
using UnityEngine;
using Valrarel.Data;
using Valrarel.Pool;
using Valrarel.FMOD;

public class Node02_CompleteCaveMissionState : HFSMProceduralEventStateBase
{
	// exposed fields
	[ExposeField]
	private SequenceAsset wind_opening_in_den_sequence_;
	
	[ExposeField]
	private SequenceAsset backers_credits_sequence_;
	[ExposeField]
	private SequenceAsset wind_portal_active_idle_;








	// memento fields
	[MementoField]
	private bool should_play_wind_opening_;
	
	// const fields
	private const string kFirstCutsceneEntitiesLoadedRecordName = "FirstCutsceneEntitiesLoaded";
	
	// Constructor must be public, to provide deserialization.
	public Node02_CompleteCaveMissionState()
	{
	}
	


	// Public section to implement methods called by other objects


	public override void NotifyLoadingHomeEntities(List<EntityEnum> entities)
	{
		// The profile record is a once-only marker: while it is absent the list is overwritten,
		// and once it exists this handler leaves the list untouched.
		Record pdbRecord=ProfileDataComponent.sSingleton.pDB.QueryByName(kFirstCutsceneEntitiesLoadedRecordName);
		if(pdbRecord == null)
		{
			// Clearing first throws away anything the caller or other handlers already put in the
			// list, so for that first load this state alone decides the home layout.
			entities.Clear();
			entities.Add(EntityEnum.ExitDoor);
			entities.Add(EntityEnum.Father);
			entities.Add(EntityEnum.Mother);
			entities.Add(EntityEnum.FatherMotherBed);
			entities.Add(EntityEnum.Grandma);
			entities.Add(EntityEnum.GrandmaBed);
			entities.Add(EntityEnum.PotionsCabinet);
			entities.Add(EntityEnum.GrandmaTable);
			entities.Add(EntityEnum.GrandmaChair);
			entities.Add(EntityEnum.EquipmentsCabinet);
			entities.Add(EntityEnum.LeftFurniture);
			entities.Add(EntityEnum.RightFurniture);
			entities.Add(EntityEnum.Daughter01);
			entities.Add(EntityEnum.Daughter02);
			entities.Add(EntityEnum.Son01);
			entities.Add(EntityEnum.Son02);
			entities.Add(EntityEnum.Uncle);
			entities.Add(EntityEnum.Cousin);
			entities.Add(EntityEnum.FirePlace);
			entities.Add(EntityEnum.DenDoor);
			entities.Add(EntityEnum.CavePortal);
			entities.Add(EntityEnum.WindPortal);
			// The record is added only after the list is filled, so the fixed layout is applied
			// exactly once per profile database.
			ProfileDataComponent.sSingleton.pDB.AddRecord(new Valrarel.DB.Record(kFirstCutsceneEntitiesLoadedRecordName));
		}
	}
	public override void NotifySessionEndButtonClicked( MortaPlacesEnum place, GameRunFinishReasonEnum run_finish_reason)
	{
		// Only the combination of Cave and Win sets the flag. Any other place or finish reason
		// leaves it unchanged, so an earlier win is not undone by a later loss.
		if (MortaPlacesEnum.Cave == place && GameRunFinishReasonEnum.Win == run_finish_reason)
		{
			should_play_wind_opening_= true;
		}
	}
	
	public override void NotifyBeforeHomeDayPassStateSet(DayPassSequenceStateEnum state)
	{
		// A day-to-night pass, or a night-to-day pass without the flag, does nothing here, so the
		// cutscene waits for the first morning after the win.
		if (DayPassSequenceStateEnum.NightToDay == state && should_play_wind_opening_)
		{
			CinematicUtility.StartSequenceAtHome( wind_opening_in_den_sequence_, GameManagerComponent.sSingleton.GetLastSelectedPlayersEntityEnum(),
						 delegate(SequenceComponent sequence)
						 {
						    // The flag is cleared only inside the completion callback, so it stays
						    // set until the sequence finishes.
						    should_play_wind_opening_ = false;
						    ProfileDataComponent.sSingleton.UnlockPlace(MortaPlacesEnum.WindTemple);
									
						    CinematicUtility.StartSequence(wind_portal_active_idle_, false);

						    // The day pass is requested before GotoNextState, so the request is
						    // made while this state is still the active one.
						    GameFlowInterface.Scenes.Home.RequestDayPass(DayPassSequenceStateEnum.EnteringHome);
						    pProceduralEvent.GotoNextState();
						 });
		}
	}


	protected override string GetActionName()
	{
		return "Node02_CompleteCaveMission";
	}
	}
