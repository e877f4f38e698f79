/*
 * Drives the home day-pass cutscene from a serialized state value. Update reacts once to each
 * change of that value, and SetState lets other code jump the cutscene to the point that matches a
 * state. A change found by Update first goes through NotifyNarrationManagerFromStateChange, which
 * can veto it and abort the sequence; a change made through SetState skips that check. An accepted
 * NightToDay releases the last selected player's entities and resumes a paused cutscene, and an
 * accepted Morning starts the home idle sequences.
 */
using System;
using UnityEngine;
using Priterix.Narrative;
using Priterix.Sound;
using Priterix.GameManager;
using Priterix.Utilities;

namespace Priterix.Home
{
	public class DayPassSequenceComponent : MonoBehaviour
	{
		public static DayPassSequenceComponent sSingleton { get; private set; }

		[SerializeField]
		DayPassSequenceStateEnum current_state_;
		[SerializeField]
		CinemaDirector.CinemaActorEvent day_to_night_start_event_;
		[SerializeField]
		CinemaDirector.CinemaActorEvent night_to_day_start_event_;
		[SerializeField]
		CinemaDirector.CinemaActorEvent morning_start_event_;

		DayPassSequenceStateEnum last_state_;

		SequenceComponent sequence_;
		CinemaDirector.Cutscene cutscene_;

		bool state_set_from_outside_;
		/// <summary>
		/// Maps the state to a cutscene time: EnteringHome gives 0 and the others give their start
		/// event's fire time. Any other value throws NotImplementedException before a field
		/// changes. Resetting last_state_ to None makes the next Update treat the state as changed
		/// even when it equals the previous one.
		/// </summary>
		public void SetState(DayPassSequenceStateEnum state)
		{
			float time;
			switch (state)
			{
				case DayPassSequenceStateEnum.EnteringHome:
					{
						time = 0.0f;
					}
					break;
				case DayPassSequenceStateEnum.NightToDay:
					{
						time = night_to_day_start_event_.Firetime;
					}
					break;
				case DayPassSequenceStateEnum.DayToNight:
					{
						time = day_to_night_start_event_.Firetime;

					}
					break;
				case DayPassSequenceStateEnum.Morning:
					{
						time = morning_start_event_.Firetime;
					}
					break;
				default: throw new NotImplementedException();
			}
			state_set_from_outside_ = true;
			current_state_ = state;
			last_state_ = DayPassSequenceStateEnum.None;
			cutscene_.SetRunningTime(time);
		}
		private void OnDisable()
		{
			sSingleton = null;
		}

		private void OnEnable()
		{
			sSingleton = this;
		}
		private void Awake()
		{
			sequence_ = GetComponent<SequenceComponent>();
			cutscene_ = GetComponent<CinemaDirector.Cutscene>();
		}
        private void Update()
        {
			if(current_state_ != last_state_)
            {
				bool was_state_set = true;
				if(!state_set_from_outside_)
                {
					// A false result means the narration side vetoed the change and the sequence
					// was aborted, so the actions below are skipped. last_state_ is still updated,
					// so a vetoed state is not retried.
					bool there_wasnt_print_screen_set = NotifyNarrationManagerFromStateChange(current_state_);
					was_state_set = there_wasnt_print_screen_set;
				}
				if(was_state_set)
                {
					switch (current_state_)
					{
						case DayPassSequenceStateEnum.NightToDay:
							{
								EntityContainerComponent.sSingleton.ReleaseEntities(
									GameManagerComponent.sSingleton
									.GetLastSelectedPlayersEntityEnum(), false);

								if (cutscene_.State == CinemaDirector.Cutscene.CutsceneState.Paused)
								{
									cutscene_.Play();
								}
							}
							break;
						case DayPassSequenceStateEnum.Morning:
							{
								HomeManager.sSingleton.StartIdleSequences();
							}
							break;
					}
				}
                
				last_state_ = current_state_;
				state_set_from_outside_ = false;
			}
        }

		public static bool NotifyNarrationManagerFromStateChange(DayPassSequenceStateEnum state)
        {
			NarrationManagerComponent manager = NarrationManagerComponent.sSingleton;
			manager.BeforeHomeDayPassStateSet(state);
			bool there_wasnt_print_screen_set = GameManager_HomeDayPassState.sSingleton.IsActive();
			if (!there_wasnt_print_screen_set && sSingleton != null)
			{
				sSingleton.sequence_.AbortSequece();
			}
			return there_wasnt_print_screen_set;
		}
	}
}
