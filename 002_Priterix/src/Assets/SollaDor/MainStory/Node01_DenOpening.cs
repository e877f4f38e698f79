/*
 * Plays the den-opening cutscene when the home day-pass sequence reaches its Morning state. When
 * the cutscene ends it unlocks the Cave place, advances the main story, moves the manor view to
 * the den, records the first tutorial as watched and requests a new Morning day pass.
 */
using UnityEngine;
using ZenraRen;
using Priterix.Narrative;
using Priterix.Utilities;
using Priterix.Home;
using Priterix.King;
using Priterix.GameManager;
using Priterix.Player;
using Valrarel.Data;
using Priterix.Morta;
using Priterix.AI;
using Priterix.LevelGeneration;
using Priterix.SollaDor;
using Priterix.Inventory;

namespace Assets.SollaDor.MainStory
{
	public class Node01_DenOpening : HFSMProceduralEventStateBase
	{
		/// <summary>
		/// MainStoryHFSM assigns this field at runtime by looking up this exact field name through
		/// reflection, so renaming it stops the sequence from being set.
		/// </summary>
		[ExposeField]
		private SequenceAsset den_opening_sequence_;

		protected override string GetActionName()
		{
			return "Node01_DenOpening";
		}


		public override void NotifyBeforeHomeDayPassStateSet(DayPassSequenceStateEnum state)
		{
			if (state == DayPassSequenceStateEnum.Morning)
			{
				CinematicUtility.StartSequenceAtHome(den_opening_sequence_, null,
				(SequenceComponent sequence) =>
				{
					ProfileDataComponent.sSingleton.UnlockPlace(MortaPlacesEnum.Cave);
					pProceduralEvent.GotoNextState();

					ManorComponent.sSingleton.ForceJumpToDen(true, true);
					PriterixUtility.SetFirstTutorialWatched();
					GameFlowInterface.Scenes.Home.RequestDayPass(DayPassSequenceStateEnum.Morning);
				});
			}
		}
	}
}
