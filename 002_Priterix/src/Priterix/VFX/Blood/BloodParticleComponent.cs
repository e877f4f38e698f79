namespace Priterix.VFX.Blood
{
	using System.Collections.Generic;
	using Valrarel.Utilities;
	using UnityEngine;

	/// <summary>
	/// Blood particle component.
	/// </summary>
	public class BloodParticleComponent : MonoBehaviour
	{
		#region Fields
		[SerializeField]
		private SpriteRenderer sprite_renderer_;

		[SerializeField]
		private Animator animator_;

		[SerializeField]
		private List<string> state_names_;

		private BloodParticleSpawnerComponent spawner_;
		#endregion
		#region Functions
		/// <summary>
		/// Initialize the specified spawner and particle_color.
		/// </summary>
		/// <param name="spawner">Spawner.</param>
		/// <param name="particle_color">Particle color.</param>
		public void Initialize(BloodParticleSpawnerComponent spawner,
		                       Color particle_color)
		{
			spawner_ = spawner;
			sprite_renderer_.color = particle_color;
			animator_.Play(state_names_[Random.Range(0, state_names_.Count)]);
		}

		/// <summary>
		/// Animations the ended.
		/// </summary>
		public void AnimationEnded()
		{
			spawner_.ParticleDone(this);

			GameObjectUtility.Release(gameObject);
		}
		#endregion
	}
}
