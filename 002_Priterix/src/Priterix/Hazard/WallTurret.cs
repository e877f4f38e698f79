/*
 * Fires its ranged weapon in a fixed direction every duration_ seconds of level time.
 * OnCreatedInitialize caches the transform and must run before OnAcquireInitialize, which aims the
 * turret right and restarts the timer. A turret placed directly in a scene runs both from Awake
 * when is_added_in_editor_ is set.
 */
using UnityEngine;
using Valrarel;
using FMODUnity;
using Priterix.Utilities;
using Priterix.Player;
using Priterix.Enemy;
using Priterix.Effect;

namespace Priterix.Hazard
{
	public class WallTurret : MonoBehaviour, IDamageOwner {
		private Transform m_transform;
		[SerializeField]
		private bool is_added_in_editor_;
		[SerializeField]
		private RangeWeaponComponent m_rangeWeapon;
		[SerializeField]
		private float duration_;
		private Vector2 m_direction;
		private float last_time_check_;
		[SerializeField]
		private float damage_value_;
		
		public float pDuration {get {return duration_;}}

        /// <summary>
        /// Must run before SetDirection, which rotates through the cached m_transform.
        /// </summary>
        public void OnCreatedInitialize(object sender, object parameter) {
			m_transform = GetComponent<Transform>();
        }

        public void OnAcquireInitialize(object sender, object parameter) {
			SetDirection(DirectionEnum.Right);
			last_time_check_ = Time.pLevel.pTime;
        }

        /// <summary>
        /// The rotation angle is the atan2 of the direction vector in degrees, so a vector of (0,1)
        /// gives 90 degrees; the weapon is aimed along the same vector.
        /// </summary>
        public void SetDirection(DirectionEnum direction) {
			m_direction = direction.GetVector();
			float angle = Mathf.Atan2(m_direction.y, m_direction.x) * Mathf.Rad2Deg;
			m_transform.rotation = Quaternion.Euler(0, 0, angle);
			m_rangeWeapon.SetDirection(direction.GetVector(), false);
			switch(direction) {
			case DirectionEnum.Right: {
				}break;
			case DirectionEnum.Up: {
				}break;
			case DirectionEnum.Left: {
				}break;
			case DirectionEnum.Down: {
				}break;
			}
		}

		public void Shoot() {
		}
		
		private void Awake() {
			if(is_added_in_editor_) {
				OnCreatedInitialize(this, null);
				OnAcquireInitialize(this, null);
			}
		}
		
		private void Update() {
			// The timer restarts from the current time rather than adding duration_, so a late
			// frame pushes later shots back instead of firing twice. Example: with duration_ 2 and
			// a shot at 4.1, the next shot comes on the first frame at or after 6.1.
			if(Time.pLevel.pTime - last_time_check_ >= duration_) {
				m_rangeWeapon.Shoot(EffectUtility.CommonEffectAdapter(this, null, new Valrarel.Data.ConstStat(damage_value_), m_direction, 0f, null), m_direction, 1f, false, null);
				last_time_check_ = Time.pLevel.pTime;
			}
		}

		public DamageOwnerCategoryEnum GetOwnerType() {
			return DamageOwnerCategoryEnum.Hazard;
		}

		public MonoBehaviour GetMainComponent() {
			return this;
		}
	}
}
