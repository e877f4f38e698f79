/*
 * Flashes a coloured screen border when the player is hit. Blink records the start time on the
 * game clock, shows the colour border at alpha zero and enables the component. Each Update then
 * evaluates the curve at the fraction of the 0.15 s that has passed. The curve's value lowers the
 * dark border's alpha and raises the colour border's alpha by the same amount. When time runs out,
 * Update restores the dark border to full alpha, hides the colour border and disables itself.
 */
using UnityEngine;
using Priterix.TimeScale;

namespace Priterix.UI
{
	public class ScreenBorderEffectComponent : MonoBehaviour
	{
		// -------------------------------
		// fields
		//

		private const float kBlinkingTime_ = 0.15f;

		public static ScreenBorderEffectComponent sScreenBorderEffect;
		
		SpriteRenderer screen_dark_border_;
		SpriteRenderer screen_color_border_;

		float blinking_start_time_;

		[SerializeField] AnimationCurve animation_curve_;

		void Awake()
		{
			sScreenBorderEffect = this;
			// Both borders are looked up by child name, so the children must keep these exact
			// names.
			screen_dark_border_ = transform.FindChild("Screen Dark Border").GetComponent<SpriteRenderer>();
			screen_color_border_ = transform.FindChild("Screen Color Border").GetComponent<SpriteRenderer>();
		}

		public void BlinkHit()
		{
			Blink(new Color(255, 0, 0));
		}

		void Blink(Color color)
		{
			// Calling Blink again during a blink restarts the timer from now.
			blinking_start_time_ = Time.pGame.pTime;

			screen_color_border_.gameObject.SetActive(true);

			color.a = 0;
			screen_color_border_.color = color;

			enabled = true;
		}

		void Update()
		{
			var time = Time.pGame.pTime - blinking_start_time_;

			// Final state: the dark border is fully opaque and the colour border hidden. Disabling
			// the component stops Update until the next Blink.
			if (time >= kBlinkingTime_)
			{
				var color = screen_dark_border_.color;
				color.a = 1;
				screen_dark_border_.color = color;

				screen_color_border_.gameObject.SetActive(false);

				enabled = false;
			}
			else
			{
				// The curve is sampled on a normalized 0–1 scale; for example, 0.075 s into a
				// blink samples it at 0.5.
				var distance = animation_curve_.Evaluate(time / kBlinkingTime_);

				var color = screen_dark_border_.color;
				color.a = 1 - distance;
				screen_dark_border_.color = color;

				color = screen_color_border_.color;
				color.a = distance;
				screen_color_border_.color = color;
			}
		}
	}
}
