namespace Priterix.VFX.CorpsePart
{
	using Valrarel.Utilities;
	using Priterix.Utilities;
	using Priterix.VFX;
	using Priterix.VFX.Blood;
	using Priterix.VFX.Throw;
	using UnityEngine;

	/// <summary>
	/// Corpse part.
	/// </summary>
	public class CorpsePartComponent : MonoBehaviour, IThrowable
	{
		#region Fields
		[SerializeField]
		private float bleed_delay_;

		[SerializeField]
		private float after_drop_bleed_time_;

		[SerializeField]
		private SpriteRenderer sprite_renderer_;
		
		[SerializeField]
		private AnimationCurve fade_opacity_curve_;
		
		[SerializeField]
		private float in_air_rotation_speed_;
		
		[SerializeField]
		private float on_ground_rotation_speed_;
		
		private Sprite on_ground_sprite_;
		
		private bool is_upper_;
		private bool is_mirror_;
		
		private float rotation_;
		private float rotation_direction_;

		private float bleed_timer_;

		private Color blood_splash_color_;

		private bool is_dropped_;
		private float after_drop_timer_;
		#endregion
		#region Functions
		#region CorpsePartComponent Members
		/// <summary>
		/// Initialize the specified material, in_air_sprite and on_ground_sprite.
		/// </summary>
		/// <param name="material">Material.</param>
		/// <param name="in_air_sprite">In air sprite.</param>
		/// <param name="on_ground_sprite">On ground sprite.</param>
		/// <param name="blood_splash_color">Blood splash color.</param>
		/// <param name="is_upper">If set to <c>true</c> is upper.</param>
		public void Initialize(Material material,
		                       Sprite in_air_sprite,
		                       Sprite on_ground_sprite,
		                       Color blood_splash_color,
		                       bool is_upper)
		{
			is_upper_ = is_upper;
			
			on_ground_sprite_ = on_ground_sprite;
			
			sprite_renderer_.material = material;
			sprite_renderer_.sprite = in_air_sprite;

			blood_splash_color_ = blood_splash_color;
		}
		#endregion
		#region IThrowable Members
		/// <summary>
		/// Throws the ended.
		/// </summary>
		/// <param name="throw_effect">Throw effect.</param>
		public void ThrowEnded(ThrowEffect throw_effect)
		{
			is_dropped_ = true;
			after_drop_timer_ = 0.0f;
		}

		/// <summary>
		/// Throws the starting.
		/// </summary>
		/// <param name="throw_effect">Throw effect.</param>
		public void ThrowStarting(ThrowEffect throw_effect)
		{
		}

		/// <summary>
		/// Throws the started.
		/// </summary>
		/// <param name="throw_effect">Throw effect.</param>
		public void ThrowStarted(ThrowEffect throw_effect)
		{
			is_dropped_ = false;

			bleed_timer_ = Random.Range(0.0f, bleed_delay_);

			sprite_renderer_.SetAlpha(1);
			
			is_mirror_ = (throw_effect.pNormalizedDirection.x < 0.0f);
			
			rotation_ = 0.0f;
			rotation_direction_ = Mathf.Pow(-1, Random.Range(0, 2));
		}

		/// <summary>
		/// Throws the update.
		/// </summary>
		/// <param name="throw_effect">Throw effect.</param>
		public void ThrowUpdate(ThrowEffect throw_effect)
		{
		}

		/// <summary>
		/// Throws the notification.
		/// </summary>
		/// <param name="throw_effect">Throw effect.</param>
		/// <param name="notification">Notification.</param>
		public void ThrowNotification(ThrowEffect throw_effect,
		                              int notification)
		{
			if(is_upper_)
			{
				sprite_renderer_.sprite = on_ground_sprite_;
			}
		}
		#endregion
		#region MonoBehaviour Members
		/// <summary>
		/// Update this instance.
		/// </summary>
		private void Update()
		{
			if (is_dropped_)
			{
				after_drop_timer_ += global::Time.pLevel.pDeltaTime;
				float opacity = fade_opacity_curve_.Evaluate(after_drop_timer_);
				sprite_renderer_.SetAlpha(opacity);
				if (opacity <= 0)
				{
					GameObjectUtility.Release(gameObject);
				}
			}

			if (!is_dropped_ ||
			    after_drop_timer_ < after_drop_bleed_time_)
			{
				/* Bleed logic.*/
				bleed_timer_ += global::Time.pLevel.pDeltaTime;
			
				if (bleed_timer_ > bleed_delay_)
				{
					bleed_timer_ -= bleed_delay_;
				}
			}
		}
		#endregion
		#endregion
	}
}
