/*
 * Floor spike that waits for a player, waits a set delay, then plays its attack. Awake enters
 * No_Action, which enables the trigger collider and turns Update off. TriggerEntered moves to
 * Triggered and disables the collider so further entries are ignored, and Update counts level time
 * until m_triggeredToAttackDuration has passed. The Attack animation then calls
 * EnableWeaponCollision, DisableWeaponCollision and AttackAnimationEnd in turn, and the last one
 * returns the spike to No_Action. Sounds play on entering Triggered and Attack.
 */
using UnityEngine;
using Valrarel;
using FMODUnity;
using Priterix.Utilities;
using Priterix.Player;
using Priterix.Weapon;
using Priterix.Effect;
using Priterix.Sound;
using Priterix.Stat;

namespace Priterix.Hazard
{
	public class Spike : MonoBehaviour, IDamageOwner {
		#region fields
		/// <summary>
		/// Current phase; Update acts only in Triggered and sends any other phase back to
		/// No_Action.
		/// </summary>
		private SpikeStateEnum state_;
		private Collider2D collider_2d_;
		private Animator animator_;
		/// <summary>
		/// Level time at which Triggered began, read from Time.pLevel so the delay follows the
		/// level clock.
		/// </summary>
		private float triggered_state_enter_time_;
		[SerializeField]
		private float m_triggeredToAttackDuration;
		[SerializeField]
		private CircleWeaponComponent m_meleeWeapon;
		[SerializeField]
		private Valrarel.FMOD.FMODEvent attack_fmod_event_, triggered_fmod_event_;
		[SerializeField]
		private float damage_value_;
		#endregion

		#region mono

        private void Awake() {
			collider_2d_ = GetComponentInChildren<Collider2D>();
			animator_ = GetComponent<Animator>();
			EnterNoActionState();
		}
		private void Update() {
			switch(state_) {
				case SpikeStateEnum.Triggered: TriggeredStateUpdate(); break;
				// Any other state seen while Update is running returns the spike to waiting and
				// stops Update again.
				default: EnterNoActionState(); break;
			}
		}
		#endregion
		
		// ↓↓↓enter state function↓↓↓
		// state info: the spike is waiting to be triggered
		private void EnterNoActionState() {
			state_ = SpikeStateEnum.No_Action;
			collider_2d_.enabled = true;
			animator_.Play(SpikeAnimatorStates.sNoAction);
			enabled = false;
		}

		#region temporary use
		public void TriggerEntered(object sender, object parameter) {
			if(state_ == SpikeStateEnum.No_Action) {
				Collider2D target = parameter as Collider2D;
				// Only colliders that carry a PlayerBase set off the spike.
				if(target.GetComponent<PlayerBase>() != null) {
					EnterTriggeredState();
					// spike should be disabled firstly
					collider_2d_.enabled = false;
				}
			}
        }
		#endregion temporary use
		
		// state info: the spike is triggered by player
		private void EnterTriggeredState() {
			state_ = SpikeStateEnum.Triggered;
			animator_.Play(SpikeAnimatorStates.sTriggered);
			PlayTriggeredSound();
			triggered_state_enter_time_ = Time.pLevel.pTime;
			enabled = true;
		}
		private void TriggeredStateUpdate() {
			// Example: triggered at 10.0 with a delay of 0.5, the first frame at or after 10.5
			// starts the attack.
			if(Time.pLevel.pTime - triggered_state_enter_time_ >= m_triggeredToAttackDuration) {
				EnterAttackState();
			}
		}
		private void EnterAttackState() {
			state_ = SpikeStateEnum.Attack;
			animator_.Play(SpikeAnimatorStates.sAttack);
			// spike damages the player
			PlayAttackSound();
			// Update stops here; from now on the animation events, not the timer, take the attack
			// to its end.
			enabled = false;
		}
		// ↑↑↑enter state function↑↑↑
		
		// event handlers
        /// <summary>
        /// Called by animation event
        /// </summary>
        public void EnableWeaponCollision() {
			// Arms the weapon with a constant damage stat of damage_value_, owned by this spike.
			m_meleeWeapon.EnableWeapon(EffectUtility.CommonEffectAdapter(this, null, new Valrarel.Data.ConstStat(damage_value_), Vector2.right, 0f, null));
		}

        /// <summary>
        /// Called by animation event
        /// </summary>
        public void DisableWeaponCollision() {
			m_meleeWeapon.DisableWeapon();
		}

        /// <summary>
        /// Called by animation event
        /// </summary>
        public void AttackAnimationEnd() {
			// Going back to No_Action turns the trigger collider on again, so the spike can fire
			// once more.
			EnterNoActionState();
        }

		#region play sound
		private void PlayAttackSound() {
			Valrarel.Utilities.FMODUtility.PlayFMODOneShot(this, attack_fmod_event_.GetEventPath());
		}
		private void PlayTriggeredSound() {
			Valrarel.Utilities.FMODUtility.PlayFMODOneShot(this, triggered_fmod_event_.GetEventPath());
        }
        #endregion play sound

        public DamageOwnerCategoryEnum GetOwnerType() {
			return DamageOwnerCategoryEnum.Hazard;
		}

		public MonoBehaviour GetMainComponent() {
			return this;
		}
	}

	public static class SpikeAnimatorStates {
		public static int
		sNoAction = Animator.StringToHash("No Action"),
		sTriggered = Animator.StringToHash("Triggered"),
		sAttack = Animator.StringToHash("Attack");
	}
}
