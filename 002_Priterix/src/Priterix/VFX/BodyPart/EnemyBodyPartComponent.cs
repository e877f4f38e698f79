namespace Priterix.VFX.BodyPart
{
	using Priterix.VFX.Throw;
	using UnityEngine;

	/// <summary>
	/// Enemy body part component.
	/// </summary>
	public class EnemyBodyPartComponent : MonoBehaviour, IThrowable
	{
		#region Fields
		[SerializeField]
		private SpriteRenderer sprite_renderer_;
		#endregion
		#region Functions
		/// <summary>
		/// Initialize the specified sprite.
		/// </summary>
		/// <param name="sprite">Sprite.</param>
		public void Initialize(Sprite sprite)
		{
			sprite_renderer_.sprite = sprite;
		}
		#endregion
		#region Throwable interface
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
		/// Throws the starting.
		/// </summary>
		/// <param name="throw_effect">Throw effect.</param>
		public void ThrowStarting(ThrowEffect throw_effect)
		{
			transform.localScale = new Vector3(1, 1, 1);
			transform.rotation = Quaternion.Euler(0, 0, Random.Range(-180.0f, 180.0f));
		}

		/// <summary>
		/// Throws the started.
		/// </summary>
		/// <param name="throw_effect">Throw effect.</param>
		public void ThrowStarted(ThrowEffect throw_effect)
		{
		}

		/// <summary>
		/// Throws the update.
		/// </summary>
		/// <param name="throw_effect">Throw effect.</param>
		public void ThrowUpdate(ThrowEffect throw_effect)
		{
		}
		#endregion
	}
}
