namespace Priterix.VFX.Blood
{
	using Valrarel;
	using Valrarel.Utilities;
	using System.Collections.Generic;
	using Priterix.Utilities;
	using Priterix.VFX.Throw;
	using UnityEngine;
	
	/// <summary>
	/// Blood particle spawner component.
	/// </summary>
	public class BloodParticleSpawnerComponent : MonoBehaviour, IThrowable
	{
		#region Fields
		/* Drop. */
		[SerializeField]
		private RangeValue drop_count_range_;

		[SerializeField]
		private RangeValue blood_drop_offset_;
		
		/* Spawning. */
		[SerializeField]
		private float spawn_radius_;

		[SerializeField]
		private RangeValue time_between_spawns_;

		[SerializeField]
		private AnimationCurve particle_count_curve_;

		private int particle_count_;

		private List<float> drop_locations_;

		/* Colors. */
		private Color drop_color_;

		private Color particle_color_;
		
		/* Particles list*/
		private List<BloodParticleComponent> particles_;
		
		/* Timer*/
		private float timer_;
		#endregion
		#region Event handling
		public void OnCreated_EventHandler(object sender,
		                                   object parameter)
		{
			drop_locations_ = new List<float>();
			particles_ = new List<BloodParticleComponent>();
		}
		#endregion
		#region Functions
		#region BloodParticleSpawnerComponent Members
		/// <summary>
		/// Initialize the specified particle_color and drop_color.
		/// </summary>
		/// <param name="particle_color">Particle color.</param>
		/// <param name="drop_color">Drop color.</param>
		public void Initialize(Color particle_color,
		                       Color drop_color)
		{
			drop_color_ = drop_color;
			particle_color_ = particle_color;

			particles_.Clear();
			drop_locations_.Clear();

			timer_ = 0f;
		}

		/// <summary>
		/// Particles the done.
		/// </summary>
		/// <param name="particle">Particle.</param>
		public void ParticleDone(BloodParticleComponent particle)
		{
			particles_.Remove(particle);
		}
		#endregion
		#region IThrowable Members
		/// <summary>
		/// Throws the ended.
		/// </summary>
		/// <param name="throw_effect">Throw effect.</param>
		public void ThrowEnded(ThrowEffect throw_effect)
		{
			for (int count = 0; count < particles_.Count; count++)
			{
				GameObjectUtility.Release(particles_[count].gameObject);
			}

			PriterixUtility.DropBlood(GetDropPosition(throw_effect, throw_effect.pEndPoint.transform.position), throw_effect.pNormalizedDirection, drop_color_);
			GameObjectUtility.Release(gameObject);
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
			for(int count = drop_count_range_.GetRandomInt(); count > 0; count--)
			{
				drop_locations_.Add(Random.value);
			}

			drop_locations_.Sort();
		}

		/// <summary>
		/// Throws the update.
		/// </summary>
		/// <param name="throw_effect">Throw effect.</param>
		public void ThrowUpdate(ThrowEffect throw_effect)
		{
			particle_count_ = Mathf.CeilToInt(particle_count_curve_.Evaluate(throw_effect.pT));

			if (drop_locations_.Count > 0 &&
			    throw_effect.pT >= drop_locations_[0])
			{
				PriterixUtility.DropBlood(GetDropPosition(throw_effect, throw_effect.GetCurrentOnGroundPosition()), throw_effect.pNormalizedDirection, drop_color_);
				drop_locations_.RemoveAt(0);
			}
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
		#endregion
		#region BloodParticleSpawnerComponent Members
		/// <summary>
		/// Spawns the particle.
		/// </summary>
		private void SpawnParticle()
		{
			Vector2 position = Random.insideUnitCircle.normalized * Random.Range(0, spawn_radius_);
			
			GameObject particle = VFXStaticDataContainer.sSingleton.pBloodParticlePrefab.AcquireInstance(false);
			BloodParticleComponent component = particle.GetComponent<BloodParticleComponent>();
			
			component.Initialize(this, particle_color_);
			
			particle.transform.SetParent(transform);
			particle.transform.localPosition = position;

			timer_ = time_between_spawns_.GetRandomFloat();
			particles_.Add(component);
		}

		/// <summary>
		/// Gets the drop position.
		/// </summary>
		/// <returns>The drop position.</returns>
		/// <param name="throw_effect">Throw effect.</param>
		/// <param name="position_on_line">Position on line.</param>
		private Vector2 GetDropPosition(ThrowEffect throw_effect,
		                                Vector2 position_on_line)
		{
			return position_on_line + (throw_effect.pNormalizedDirection * blood_drop_offset_.GetRandomFloat());
		}
		#endregion
		#region MonoBehaviour Members
		/// <summary>
		/// Update this instance.
		/// </summary>
		private void Update()
		{
			timer_ = Mathf.Max(0, timer_ - global::Time.pLevel.pDeltaTime);

			if (particles_.Count < particle_count_ &&
			    timer_ == 0)
			{
				SpawnParticle();
			}
		}
		#endregion
		#endregion
	}
}
