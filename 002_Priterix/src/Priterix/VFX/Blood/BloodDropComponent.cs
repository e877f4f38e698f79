/*
 * Blood drop that plays a random animation state, stays fully opaque for a random lifetime, then
 * fades out along a curve and releases itself.
 */
namespace Priterix.VFX.Blood
{
	using System.Collections.Generic;
	using Valrarel;
	using Valrarel.Utilities;
	using UnityEngine;

	/// <summary>
	/// Blood drop component.
	/// </summary>
	public class BloodDropComponent : MonoBehaviour
	{
		#region Fields
		[SerializeField]
		private SpriteRenderer sprite_renderer_;

		[SerializeField]
		private Animator animator_;
		
		/// <summary>
		/// Animator state names; Initialize plays one of them at random, so the list must not be
		/// empty.
		/// </summary>
		[SerializeField]
		private List<string> state_names_;

		[SerializeField]
		private RangeValue life_range_;
		
		[SerializeField]
		private AnimationCurve fade_opacity_curve_;

		/// <summary>
		/// Time the drop stays fully opaque before fading begins, rolled again on every Initialize.
		/// </summary>
		private float life_;
		
		private float timer_;
		#endregion
		#region Propreties
		/// <summary>
		/// The setter lets a prefab handle give each clone the handle's list of state names.
		/// </summary>
		public List<string> pStateNames { get { return state_names_; } set { state_names_ = value; } }
		#endregion
		#region Functions
		/// <summary>
		/// Initialize the specified color.
		/// </summary>
		/// <param name="color">Color.</param>
		public void Initialize(Color color)
		{
			/* Reset animator. */
			animator_.Play(state_names_[Random.Range(0, state_names_.Count)], -1, 0);

			/* Remove sprite. */
			sprite_renderer_.sprite = null;

			/* Partial reset of life. */
			life_ = life_range_.GetRandomFloat();
			// Restarting the timer lets a pooled drop that is used again go through the whole
			// hold-then-fade cycle.
			timer_ = 0.0f;

			/* Reset opacity. */
			sprite_renderer_.SetAlpha(1);

			/* Apply color. */
			sprite_renderer_.color = color;
		}
		#endregion
		#region Functions
		#region MonoBehaviour Functions
		/// <summary>
		/// Update this instance.
		/// </summary>
		private void Update()
		{
			timer_ += global::Time.pLevel.pDeltaTime;

			// Before the lifetime ends the alpha stays at the 1 set in Initialize.
			if (timer_ >= life_)
			{
				// The curve is sampled on the time past the lifetime: with a lifetime of 2 and a
				// timer of 2.5 it reads the curve at 0.5.
				float opacity = fade_opacity_curve_.Evaluate(timer_ - life_);
				sprite_renderer_.SetAlpha(opacity);
				if (opacity <= 0)
				{
					// Released once the curve reaches zero or below, so the fade curve must end at
					// or below zero for the drop ever to go away.
					GameObjectUtility.Release(gameObject);
				}
			}
		}
		#endregion
		#endregion
	}
}
