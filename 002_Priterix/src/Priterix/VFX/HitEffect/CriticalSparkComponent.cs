/*
 * Short spark effect that takes a color, rotates its visual child to face a direction, plays a
 * random animation state and releases itself when the animation ends.
 */
namespace Priterix.VFX.HitEffect
{
	using Valrarel.Utilities;
	using System.Collections.Generic;
	using UnityEngine;

	/// <summary>
	/// Critical spark component.
	/// </summary>
	public class CriticalSparkComponent : MonoBehaviour
	{
		#region Fields
		[SerializeField]
		private Transform visual_transform_;

		[SerializeField]
		private SpriteRenderer sprite_renderer_;

		[SerializeField]
		private Animator animator_;
		
		[SerializeField]
		private List<string> state_names_;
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
			// Rotates only the visual child, not the root; a zero direction gives angle 0, and (0,
			// -1) gives -90 degrees.
			visual_transform_.rotation = Quaternion.Euler(0, 0, direction == Vector2.zero ? 0 : Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg);
			animator_.Play(state_names_[Random.Range(0, state_names_.Count)]);
		}
		#endregion
		#region Functions
		#region Animator Event function
		
		/// <summary>
		/// Animations the ended.
		/// </summary>
		public void AnimationEnded()
		{
			// Called by an animator event at the end of the clip.
			GameObjectUtility.Release(gameObject);
		}
		#endregion
		#endregion
	}
}
