namespace Priterix.VFX.Corpse
{
	using Priterix.VFX.Destructible;
	using Priterix.VFX.Throw;
	using UnityEngine;

	/// <summary>
	/// Enemy corpse component.
	/// </summary>
	public class EnemyCorpseComponent : MonoBehaviour, IThrowable
	{
		#region Fields
		[SerializeField]
		private SpriteRenderer sprite_renderer_;

		[SerializeField]
		private MaterialPropertyBlockSetterComponent material_medium_;

		[SerializeField]
		private Transform shadow_transform_;

		[SerializeField]
		private Vector2 shadow_offset_;
		#endregion
		#region Functions
		#region EnemyCorpseComponent Members
		/// <summary>
		/// Initialize the specified material and color_grade_lut.
		/// </summary>
		/// <param name="material">Material.</param>
		/// <param name="color_grade_lut">Color grade lut.</param>
		public void Initialize(Material material,
		                       Sprite color_grade_lut)
		{
			sprite_renderer_.material = material;

			/* Reset rotation */
			transform.localRotation = Quaternion.identity;

			if (color_grade_lut == null)
			{
				material_medium_.DisableColorGrade();
			}
			else
			{
				material_medium_.EnableColorGrade(color_grade_lut);
			}
		}
		#endregion
		#region IThrowable Members
		/// <summary>
		/// Throws the ended.
		/// </summary>
		/// <param name="throw_effect">Throw effect.</param>
		public void ThrowEnded(ThrowEffect throw_effect)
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
		}

		/// <summary>
		/// Throws the started.
		/// </summary>
		/// <param name="throw_effect">Throw effect.</param>
		public void ThrowStarted(ThrowEffect throw_effect)
		{
		}

		/// <summary>
		/// Throws the starting.
		/// </summary>
		/// <param name="throw_effect">Throw effect.</param>
		public void ThrowStarting(ThrowEffect throw_effect)
		{
		}

		/// <summary>
		/// Throws the update.
		/// </summary>
		/// <param name="throw_effect">Throw effect.</param>
		public void ThrowUpdate(ThrowEffect throw_effect)
		{
			Vector2 normalized_direction = throw_effect.pNormalizedDirection;
			float angle = Mathf.Atan2(normalized_direction.y, normalized_direction.x);
			Vector3 rotated_offset = Quaternion.Euler(0.0f, 0.0f, angle * Mathf.Rad2Deg) * shadow_offset_;
			
			sprite_renderer_.flipX = normalized_direction.x > 0;
			
			shadow_transform_.localPosition = (Vector3)throw_effect.GetCurrentOnGroundPosition() + rotated_offset;
		}
		#endregion
		#endregion
	}
}
