/*
 * Runs the start screen cutscene through StartScreenStateEnum. In WaitForInput it holds the
 * cutscene paused until any key is pressed, then resumes it and moves to GoingToHome. Every change
 * of current_state_ passes through SetState, which lets the narration manager act first. The state
 * is accepted only when GameManager_HomeStartScreenState is active; otherwise the sequence is
 * aborted.
 */
using UnityEngine;
using Priterix.Narrative;
using Priterix.Sound;
using Priterix.GameManager;

namespace Priterix.Home
{
	public class StartScreenSequenceComponent : MonoBehaviour
	{
		public static StartScreenSequenceComponent sSingleton { get; private set; }

		[SerializeField]
		StartScreenStateEnum current_state_;

		StartScreenStateEnum last_state_;

		CinemaDirector.Cutscene cutscene_;
		SequenceComponent sequence_;

		void Awake()
		{
			sequence_ = GetComponent<SequenceComponent>();
			cutscene_ = GetComponent<CinemaDirector.Cutscene>();
			current_state_ = StartScreenStateEnum.Start;
			last_state_ = StartScreenStateEnum.Start;
		}
		private void OnEnable()
		{
			sSingleton = this;
		}
		private void OnDisable()
		{
			sSingleton = null;
		}
		private void Update()
		{
			if (current_state_ == StartScreenStateEnum.WaitForInput)
			{
				// A playing cutscene is paused first; keys are read only on frames where it is not
				// playing.
				bool playing = cutscene_.State == CinemaDirector.Cutscene.CutsceneState.Playing;
				if (playing)
				{
					cutscene_.Pause();
				}
				else if (Input.anyKeyDown)
				{
					cutscene_.Play();
					current_state_ = StartScreenStateEnum.GoingToHome;
				}
			}
			else if (current_state_ == StartScreenStateEnum.Morning
				&& last_state_ != StartScreenStateEnum.Morning)
			{
				HomeManager.sSingleton.StartIdleSequences();
			}

			if (last_state_ != current_state_)
			{
				SetState(current_state_);
			}
		}

		void SetState(StartScreenStateEnum state)
		{
			NarrationManagerComponent.sSingleton.BeforeHomeStartScreenStateSet(current_state_);
			bool there_wasnt_print_screen_set = GameManager_HomeStartScreenState.sSingleton.IsActive();
			if (there_wasnt_print_screen_set)
			{
				// When a state is refused, last_state_ keeps its old value, so Update calls
				// SetState again on the next frame.
				current_state_ = last_state_ = state;
			}
			else if (sSingleton != null)
			{
				sSingleton.sequence_.AbortSequece();
			}
		}
	}
}
