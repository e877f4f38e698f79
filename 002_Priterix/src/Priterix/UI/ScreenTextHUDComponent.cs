/*
 * Shows a title, description and optional sprite as a timed on-screen message, using a four-state
 * fade machine. FadeIn plays the fade-in curve, In holds the message for its duration, and FadeOut
 * plays the fade-out curve. After FadeOut, CheckQueue either shows the next queued message or
 * moves to Out, which disables the component. Pending messages are kept in four parallel lists
 * that share indexes. ShowText replaces what is queued with the new message and cuts short
 * whatever is showing. Update only advances time while the component is enabled.
 */
using System.Collections.Generic;
using Valrarel;
using Valrarel.Utilities;
using UnityEngine;
using UnityEngine.UI;
using Priterix.TimeScale;

namespace Priterix.UI
{
	public class ScreenTextHUDComponent : MonoBehaviour
	{
		// ********************************************
		// fields
		//

		[SerializeField] Text title_text_;
		[SerializeField] Text description_text_;
		[SerializeField] Image image_;

		[SerializeField] AnimationCurve fade_in_curve_;
		[SerializeField] AnimationCurve fade_out_curve_;

		Canvas canvas_;

		FadeStateEnum fade_state_;
		/// <summary>
		/// Entry i of each of the four lists belongs to the same message, so every add, remove and
		/// clear has to touch all four.
		/// </summary>
		List<string> queued_titles_;
		List<string> queued_descriptions_;
		List<Sprite> queued_sprites_;
		List<float> queued_durations_;

		/// <summary>
		/// The hold time of the message on screen; it is copied into target_duration_ when the
		/// state becomes In.
		/// </summary>
		float current_show_duration_;
		float elapsed_time_;
		/// <summary>
		/// How long the current state lasts; Update compares elapsed_time_ with it.
		/// </summary>
		float target_duration_;

		// ************************************************************
		// properties
		//

		public static ScreenTextHUDComponent sSingleton { get; private set; }

		// *************************************************************
		// helper methods
		//

		private void Initialize()
		{
			const int kCapacity = 10;

			queued_titles_ = new List<string>(kCapacity);
			queued_descriptions_ = new List<string>(kCapacity);
			queued_sprites_ = new List<Sprite>(kCapacity);
			queued_durations_ = new List<float>(kCapacity);

			SetState(FadeStateEnum.Out);
		}

		/// <summary>
		/// Sets the state's starting opacity, picks its duration and resets elapsed_time_. Only Out
		/// disables the component and only FadeIn enables it.
		/// </summary>
		void SetState(FadeStateEnum state)
		{
			switch (state)
			{
				case FadeStateEnum.In:
					SetOpacity(1);

					target_duration_ = current_show_duration_;

					break;

				case FadeStateEnum.Out:
					SetOpacity(0);

					enabled = false;

					break;

				case FadeStateEnum.FadeIn:
					SetOpacity(0);

					target_duration_ = MecanimUtility.GetCurveDuration(fade_in_curve_);

					enabled = true;

					break;

				case FadeStateEnum.FadeOut:
					SetOpacity(1);

					target_duration_ = MecanimUtility.GetCurveDuration(fade_out_curve_);

					break;
			}

			fade_state_ = state;

			elapsed_time_ = 0;
		}

		void SetOpacity(float alpha)
		{
			Color color = title_text_.color;
			color.a = alpha;
			title_text_.color = color;

			color = description_text_.color;
			color.a = alpha;
			description_text_.color = color;

			image_.SetAlpha(alpha);
		}

		void CheckQueue()
		{
			if (queued_titles_.Count > 0)
			{
				title_text_.text = queued_titles_[0];
				description_text_.text = queued_descriptions_[0];
				current_show_duration_ = queued_durations_[0];
				image_.sprite = queued_sprites_[0];
				// The image is hidden when no sprite is given, as happens with the shorter
				// ShowText overloads.
				image_.enabled = image_.sprite != null;

				queued_titles_.RemoveAt(0);
				queued_descriptions_.RemoveAt(0);
				queued_sprites_.RemoveAt(0);
				queued_durations_.RemoveAt(0);
				SetState(FadeStateEnum.FadeIn);
			}
			else
			{
				SetState(FadeStateEnum.Out);
			}
		}

		// ********************************************
		// public methods
		//
		public void ShowText(string title,  string description, Sprite sprite, float duration)
		{
			
			// During FadeIn the hold time drops to zero, so In fades out on the next frame. During
			// In, the fade-out starts at once. During FadeOut nothing changes, and the new message
			// waits for the fade to finish.
			switch (fade_state_)
			{
				case FadeStateEnum.FadeIn:
					current_show_duration_ = 0;

					break;

				case FadeStateEnum.In:
					SetState(FadeStateEnum.FadeOut);
					break;

				default:
					break;
			}

			// Clearing first means only the newest message is kept, and earlier pending ones are
			// dropped.
			queued_titles_.Clear();
			queued_descriptions_.Clear();
			queued_sprites_.Clear();
			queued_durations_.Clear();
			queued_titles_.Add(title);
			queued_descriptions_.Add(description);
			queued_sprites_.Add(sprite);
			queued_durations_.Add(duration);

			// Only in Out does the message start at once. In any other state, CheckQueue picks it
			// up when the current FadeOut ends.
			if (fade_state_ == FadeStateEnum.Out)
				CheckQueue();
		}

		public void ShowText(string title, float duration)
		{
			ShowText(title, string.Empty, null, duration);
		}

		public void ShowText(string title, string description, float duration)
		{
			ShowText(title, description, null, duration);
		}

		// *************************************************************
		// unity functions
		//

		void Awake()
		{
			sSingleton = this;

			Initialize();
		}

		void Update()
		{
			elapsed_time_ += Time.pGame.pDeltaTime;

			switch (fade_state_)
			{
				case FadeStateEnum.FadeIn:
					if (elapsed_time_ >= target_duration_)
					{
						SetState(FadeStateEnum.In);
					}
					else
					{
						// The curves are sampled at elapsed seconds, not at a normalized fraction,
						// so the curve time axis is in seconds.
						SetOpacity(fade_in_curve_.Evaluate(elapsed_time_));
					}

					break;

				case FadeStateEnum.FadeOut:
					if (elapsed_time_ >= target_duration_)
					{
						CheckQueue();
					}
					else
					{
						SetOpacity(fade_out_curve_.Evaluate(elapsed_time_));
					}

					break;

				case FadeStateEnum.In:
					if (elapsed_time_ >= target_duration_)
					{
						SetState(FadeStateEnum.FadeOut);
					}

					break;
			}
		}
	}
}
