/*
 * Drives the opening of the main story. When the start screen waits for input, it marks home as
 * busy under this event's handle. When the start screen moves on to home, it plays three cutscenes
 * back to back. After the last one it unlocks the Tutorial place, clears the busy flag and loads
 * the tutorial as the father character. During that run a death restarts the level, and ending a
 * Tutorial session advances the story.
 */
using System.Collections.Generic;
using ZenraRen;
using Priterix.Narrative;
using UnityEngine;
using Valrarel.Utilities;
using Priterix.Home;
using Priterix.Morta;
using Priterix.GameManager;
using Priterix.Player;
using Valrarel.Data;
using Priterix.LevelGeneration;
using Priterix.King;
using Priterix.Utilities;

public class Node01_FallOfMorta : HFSMProceduralEventStateBase
{
	/// <summary>
	/// Set as soon as the cutscene chain starts, so a repeated GoingToHome state cannot start the
	/// chain a second time.
	/// </summary>
	private bool cutscene_flow_started_;

	[ExposeField]
	private SequenceAsset nightmare_sequence_;
	[ExposeField]
	private SequenceAsset intro_sequence_;
	[ExposeField]
	private SequenceAsset intro_john_leaving_sequence_;
	
	public override void NotifyBeforeHomeStartScreenStateSet(StartScreenStateEnum state)
	{
		if (state == StartScreenStateEnum.WaitForInput)
			ProfileDataComponent.sSingleton.SetHomeBusyState(pProceduralEvent.pHandle.pGUID, true);
		else
		if(state == StartScreenStateEnum.GoingToHome && !cutscene_flow_started_)
		{
			cutscene_flow_started_ = true;
			CinematicUtility.StartSequenceAtHome(nightmare_sequence_, null,
				(SequenceComponent sequence_component) =>
				{
					// Each sequence starts from the previous one's completion callback, so the
					// three play strictly in order.
					CinematicUtility.StartSequenceAtHome(intro_sequence_, null,
						(SequenceComponent sequence_component2) =>
						{
							CinematicUtility.StartSequenceAtHome(intro_john_leaving_sequence_, null,
							 (SequenceComponent sequence_component3) =>
							 {
								 ProfileDataComponent.sSingleton.UnlockPlace(MortaPlacesEnum.Tutorial);
								 ProfileDataComponent.sSingleton.SetHomeBusyState(pProceduralEvent.pHandle.pGUID, false);
								 this.LoadTutorial();
							 });
						});
				});
		}
	}

	public override void NotifyPlayerDied()
	{
		GameFlowInterface.Scenes.Playing.RestartLevel();
	}

	public override void NotifySessionEndButtonClicked(MortaPlacesEnum place, GameRunFinishReasonEnum run_finish_reason)
	{
		if(place == MortaPlacesEnum.Tutorial)
			pProceduralEvent.GotoNextState();
	}

	protected override string GetActionName()
	{
		return "Node01_FallOfMorta";
	}

	void LoadTutorial()
	{
		GameFlowInterface.Scenes.Home.GoToMorta(PlayerCharacterEnum.FATHER, MortaPlacesEnum.Tutorial);
	}

	public override void NotifyGettingActiveObjectives(List<string> active_objectives)
	{
		active_objectives.Add("Investigate Path of Gods");
	}
}
