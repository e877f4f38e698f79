// One beam of a laser: while enabled it reaches along its direction up to the first high obstacle and hits what is on it through its LineWeapon, at a fixed rate.
using UnityEngine;
using Priterix.Effect;

namespace Priterix.Weapon
{
	public class LaserComponent : MonoBehaviour
	{
		#region Fields

		[SerializeField]
		private LineRenderer line_renderer_;

		[SerializeField]
		private LineWeapon weapon_;

		[SerializeField]
		private float max_range_ = 500.0f;

		[SerializeField]
		private float delay_between_shots_ = 0.5f;

		/// <summary>
		/// Kept normalized by the pDirection setter, so the beam end below is origin plus range
		/// times a unit vector.
		/// </summary>
		private Vector2 direction_ = Vector2.right;

		private EffectAdapterDelegate effect_adapter_;

		private bool is_laser_enabled_;

		/// <summary>
		/// Time.pEnemy time of the last shot; EnableLaser sets it to negative infinity so the first
		/// enabled Update shoots at once.
		/// </summary>
		private float last_shot_time_;

		/// <summary>
		/// Two-point buffer reused each frame for the beam's start and end.
		/// </summary>
		private readonly Vector3[] line_positions_ = new Vector3[2];

		#endregion

		#region Properties

		public Vector2 pDirection
		{
			get { return direction_; }
			set
			{
				direction_ = value.normalized;
				if (weapon_ != null)
				{
					// The weapon aims along the same unit vector, so its hits match the drawn
					// beam.
					weapon_.pDirection = direction_;
				}
			}
		}

		public bool pIsLaserEnabled { get { return is_laser_enabled_; } }

		/// <summary>
		/// Refreshed only by UpdateRange while the laser is enabled, so after DisableLaser it keeps
		/// its last value.
		/// </summary>
		public float pRange { get; private set; }

		#endregion

		#region Methods

		public void EnableLaser(EffectAdapterDelegate effect_adapter)
		{
			effect_adapter_ = effect_adapter;
			is_laser_enabled_ = true;
			last_shot_time_ = float.NegativeInfinity;
			if (line_renderer_ != null)
			{
				line_renderer_.enabled = true;
			}
		}

		public void DisableLaser()
		{
			is_laser_enabled_ = false;
			effect_adapter_ = null;
			if (line_renderer_ != null)
			{
				line_renderer_.enabled = false;
			}
		}

		/// <summary>The beam stops at the closest high obstacle on its way.</summary>
		private void UpdateRange()
		{
			Vector2 origin = transform.position;
			float range = max_range_;

			RaycastHit2D[] hits = Physics2D.RaycastAll(origin, direction_, max_range_, Layers.pObstacleHighL);
			for (int i = 0; i < hits.Length; i++)
			{
				// Takes the nearest hit whatever order the hits come in; with max range 500 and
				// hits at 12 and 30 the range is 12, with no hits 500.
				range = Mathf.Min(range, Vector2.Distance(origin, hits[i].point));
			}

			pRange = range;
			if (weapon_ != null)
			{
				weapon_.pRange = range;
			}

			if (line_renderer_ != null)
			{
				line_positions_[0] = origin;
				line_positions_[1] = origin + direction_ * range;
				line_renderer_.SetPositions(line_positions_);
			}
		}

		private void Awake()
		{
			if (line_renderer_ == null)
			{
				line_renderer_ = GetComponent<LineRenderer>();
			}
			if (weapon_ == null)
			{
				weapon_ = GetComponent<LineWeapon>();
			}
			// Starts switched off with the line hidden until EnableLaser.
			DisableLaser();
		}

		private void Update()
		{
			if (!is_laser_enabled_)
			{
				return;
			}

			// The range is updated before shooting so this frame's shot uses this frame's obstacle
			// distance.
			UpdateRange();

			if (weapon_ != null && Time.pEnemy.pTime - last_shot_time_ >= delay_between_shots_)
			{
				// Set to the current time rather than advanced by the delay: with delay 0.5, shots
				// at 3.0 then at the first frame at or after 3.5, and a late frame is not made up.
				last_shot_time_ = Time.pEnemy.pTime;
				weapon_.Shoot(effect_adapter_, direction_);
			}
		}

		#endregion
	}
}
