/*
 * Blood splash aimed along a hit direction, tinted with a given color and played with a random
 * animation. A second renderer shows the same color at half opacity. Each LateUpdate puts back the
 * stored world rotation and cancels the parent's scale, so the splash keeps its aim and size as
 * its parent moves. It releases itself when its animation ends.
 */
namespace Priterix.VFX.Blood
{
	using System.Collections.Generic;
	using Valrarel.Utilities;
	using UnityEngine;

	/// <summary>
	/// Blood splash component.
	/// </summary>
	public class BloodSplashComponent : MonoBehaviour
	{
		#region Fields
		[SerializeField]
		private SpriteRenderer sprite_renderer_;

		[SerializeField]
		private SpriteRenderer sprite_renderer_visual_opacity_;

		[SerializeField]
		private Animator animator_;

		[SerializeField]
		private List<string> state_names_;

		private Quaternion rotation_;
		#endregion
		#region Functions
		/// <summary>
		/// Initialize the specified direction and color.
		/// </summary>
		/// <param name="direction">Direction.</param>
		/// <param name="color">Color.</param>
		public void Initialize(Vector2 direction,
		                       Color color)
		{
			sprite_renderer_.color = color;
			// Turns the direction into a Z angle in degrees, so (0, 1) gives 90 and (-1, 0) gives
			// 180; a zero vector gives 0 instead of an undefined angle.
			transform.rotation = Quaternion.Euler(0, 0, direction == Vector2.zero ? 0 : Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg);
			animator_.Play(state_names_[Random.Range(0, state_names_.Count)]);

			// Same tint with its alpha halved: an alpha of 0.8 becomes 0.4 on the second renderer.
			sprite_renderer_visual_opacity_.color = new Color(color.r, color.g, color.b, color.a / 2.0f);

			// World rotation kept so LateUpdate can undo any rotation the parent applies later.
			rotation_ = transform.rotation;
		}
		#endregion
		#region Functions
		#region MonoBehaviour Functions
		/// <summary>
		/// Late update this instance.
		/// </summary>
		private void LateUpdate()
		{
			transform.rotation = rotation_;
			// Inverse of the parent's world scale: a parent at (2, 0.5) gives a local scale of
			// (0.5, 2), leaving the splash at unit size; this needs a parent with non-zero X and Y
			// scale.
			transform.localScale = new Vector3(1.0f / transform.parent.lossyScale.x, 1.0f / transform.parent.lossyScale.y, 1);
		}
		#endregion
		#region Animator Event function
		
		/// <summary>
		/// Animations the ended.
		/// </summary>
		public void AnimationEnded()
		{
			// Called by an animator event at the end of the clip, returning the object to the
			// pool.
			GameObjectUtility.Release(gameObject);
		}
		#endregion
		#endregion
	}
}
