/*
 * Shows the end-of-run statistics window and sends the player home. It tracks the best hit streak
 * of the session by listening to HitCounterComponent resets, and FlushSessionData clears it in
 * Awake and in GoHome. Show either skips straight to GoHome, or enables the canvas, pauses the
 * game, fills in the stats, pushes the home button for focus and pushes the director handle. Hide
 * undoes those steps. GoHome tells the narration system the place and finish reason, and changes
 * scene only when the session-end game state is active.
 */
using System;
using Valrarel.Utilities;
using Priterix.Director;
using Priterix.King;
using Priterix.GameManager;
using Priterix.Narrative;
using Priterix.Player;
using Priterix.TimeScale;
using UnityEngine;
using UnityEngine.UI;

namespace Priterix.UI
{
	public class SessionEndWindow : MonoBehaviour, IMenu
	{
		// ********************************************
		// fields
		//

		[SerializeField] private Canvas canvas;

		[SerializeField] private Text duration_value_text_;
		[SerializeField] private Text enemy_kill_value_text;
		[SerializeField] private Text max_streak_value_text;
		[SerializeField] private Text title_text;
		[SerializeField] private Text xp_gained_value_text;
		[SerializeField] private Text healed_value_text_;
		[SerializeField] private Image event_icon;
		[SerializeField] private Text event_description;

		[SerializeField] private UIElement home_button_;

		[SerializeField] DirectorHandle director_handle_;

		/// <summary>
		/// The highest counter value passed to a reset since the last flush.
		/// </summary>
		int max_streak_counter;
		/// <summary>
		/// Remembered so that Hide pops the home button only when Show actually pushed it.
		/// </summary>
		bool skip_session_end_window_;

		/// <summary>
		/// Stored by Show so that GoHome, when later triggered from the window, can still pass the
		/// reason to narration.
		/// </summary>
		GameRunFinishReasonEnum run_finish_reason_;

		// ********************************************
		// properties
		//

		public static SessionEndWindow sSingleton { get; private set; }

		// ********************************************
		// unity functions
		//

		void Awake()
		{
			sSingleton = this;

			FlushSessionData();
		}

		void Start()
		{
			HitCounterComponent.sSingleton.OnCounterReset += OnCounterReset;
		}

		void OnCounterReset(int counter)
		{
			// Keeps the maximum; for example, resets at 5, then 12, then 3 leave 12.
			if (counter > max_streak_counter)
			{
				max_streak_counter = counter;
			}
		}

		// ********************************************
		// public methods
		//

		public void FlushSessionData()
		{
			max_streak_counter = 0;
		}

		public void Hide()
		{
			// Only when the window was skipped does Hide not pop the home button; Show in that
			// case returns without pushing it.
			PlayerFMODEventHandler.FMODEvent_DeathFinished();

			director_handle_.Pop();

			canvas.enabled = false;
			TimeScaleManagerComponent.sSingleton.UnpauseGame();

			if (!skip_session_end_window_)
				UIManager.sSingleton.PopUIElement(home_button_);
		}

		public void Show(GameRunFinishReasonEnum reason, string message, bool skip_session_end_window, float duration, float total_xp_gain, float total_heal, int total_killed_enemy, int passed_floors)
		{
			skip_session_end_window_ = skip_session_end_window;

			run_finish_reason_ = reason;

			if (skip_session_end_window_)
			{
				// simulate user's click on HOME button
				GoHome();

				// Returning here skips the canvas, the pause, the UI push and the director push.
				return;
			}

			canvas.enabled = true;
			TimeScaleManagerComponent.sSingleton.PauseGame();

			var timeSpan = TimeSpan.FromSeconds(duration);
			title_text.text = message;
			// The minutes come from TotalMinutes, so 125 s shows "2:05" and 3725 s shows "62:05"
			// instead of wrapping into hours.
			duration_value_text_.text = Mathf.FloorToInt((float)timeSpan.TotalMinutes) + ":" + timeSpan.Seconds.ToString("D2");
			healed_value_text_.text = ((int) total_heal).ToString();
			enemy_kill_value_text.text = total_killed_enemy.ToString();
			max_streak_value_text.text = max_streak_counter.ToString();
			xp_gained_value_text.text = ((int) total_xp_gain).ToString();

			// Only the first entry of the recent events report is shown.
			var HasEvent = GameManagerComponent.sSingleton.pRecentlyEventsReport.Count > 0;

			event_icon.gameObject.SetActive(HasEvent);
			event_description.gameObject.SetActive(HasEvent);

			if (HasEvent)
			{
				event_icon.sprite = GameManagerComponent.sSingleton.pRecentlyEventsReport[0].pSprite;
				event_icon.SetNativeSize();
				event_description.text = GameManagerComponent.sSingleton.pRecentlyEventsReport[0].pReportText;
			}

			// The home button is initialized on first use, before it is pushed.
			if (home_button_.pController == null)
				home_button_.InitializeUIElement();

			UIManager.sSingleton.PushUIElement(this, home_button_, true);

			director_handle_.Push();
		}

		public void GoHome()
		{
			FlushSessionData();

			NarrationManagerComponent.sSingleton.NotifySessionEndButtonClicked(GameManagerComponent.sSingleton.pActiveFloorData.pPlace, run_finish_reason_);

			// Outside the session-end state this only flushes and notifies narration; the scene
			// stays as it is.
			if (GameManager_SessionEndState.sSingleton.IsActive())
				GameFlowInterface.Scenes.GoToHome();
		}

		/// <summary>
		/// Has the (sender, parameter) signature used by the UI event handlers.
		/// </summary>
		private void GoHome(object sender, object parameters)
		{
			GoHome();
		}

		// **************************************
		// IMenu implementation
		//

		public void MenuCameUnderFocus()
		{
		}

		public void MenuExitedFocus()
		{
		}

		public bool ActiveMenuUpdate()
		{
			// Always stays open; this menu never closes itself from input.
			return true;
		}
	}
}
