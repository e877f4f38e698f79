/*
 * Pulls players who stand in its trigger toward its centre every frame and attacks once a player
 * is within attack distance while the hazard is in its Triggered state. Trigger enter and exit
 * events keep a list of the players inside and move a small state machine between Start and End.
 * SetBehaviorState drives the body and weapon animators and switches Update on or off. Weapon
 * animation events arm and disarm a circular melee weapon that carries damage and push effects,
 * with the hazard as the damage owner. Taking the object from the pool clears the list and returns
 * the hazard to Idle.
 */
using UnityEngine;
using System.Collections.Generic;
using Valrarel;
using FMODUnity;
using Priterix.Utilities;
using Priterix.Player;
using Priterix.Weapon;
using Priterix.Effect;
using Priterix.Sound;

namespace Priterix.Hazard
{
	public class SandHoleHazard : MonoBehaviour, IDamageOwner {
		
		[SerializeField]
		private Transform m_transform;
		/// <summary>
		/// Players currently inside the trigger, one entry per enter event; exit removes only the
		/// first matching entry.
		/// </summary>
		private List<PlayerBase> m_players = new List<PlayerBase>();
		[SerializeField]
		private Animator m_animator, weapon_animator_;
		[SerializeField]
		private string weapon_off_state_name_;
		private SandHoleHazardBehaviorStates m_behaviorState;
		[SerializeField]
		private float m_pullSpeed, m_attackDistance;
		private bool m_isInAttack;
		[SerializeField]
		private CircleWeaponComponent m_meleeWeapon;
		[SerializeField]
		private RangeValue damage_value_;

		/// <summary>
		/// Runs when the pool hands out this instance, so players left over from its previous use
		/// are dropped before it starts again.
		/// </summary>
		public void Pool_OnAcquired_EventHandler(object sender, object parameter) {
			m_players.Clear();
			m_isInAttack = false;
			SetBehaviorState(SandHoleHazardBehaviorStates.Idle);
		}

		public void Trigger_OnEnter_EventHandler(object sender, object parameter) {
			PlayerBase player = (parameter as Collider2D).GetComponent<PlayerBase>();
			if(player == null) {return;}
			m_players.Add(player);
			SetBehaviorState(SandHoleHazardBehaviorStates.Start);
		}

		public void Trigger_OnExit_EventHandler(object sender, object parameter) {
			m_players.Remove((parameter as Collider2D).GetComponent<PlayerBase>());
			if(m_players.Count == 0) {
				SetBehaviorState(SandHoleHazardBehaviorStates.End);
			}
		}

		private void Update() {
			bool found = false;
			for(int i = 0; i < m_players.Count; ++i) {
				// delta points from the player to the hazard, so adding it as speed drags the
				// player inward. Comparing squared lengths avoids a square root: with
				// m_attackDistance 2, a player at sqrMagnitude 3 counts as in reach and is no
				// longer pulled, while one at 5 is pulled.
				Vector2 delta = m_transform.position - m_players[i].pTransform.position;
				if(delta.sqrMagnitude <= m_attackDistance * m_attackDistance) {
					found = true;
				}
				else {
					m_players[i].pMovementComponent.AddSpeed(m_pullSpeed * delta.normalized, false);
				}
			}
			if(found && m_behaviorState == SandHoleHazardBehaviorStates.Triggered) {
				Attack();
			}
		}

		public void SetBehaviorState(SandHoleHazardBehaviorStates state) {
			// Setting the current state again does nothing, so repeated enter events do not
			// restart the Start animation.
			if(m_behaviorState == state) {return;}
			m_behaviorState = state;
			switch(m_behaviorState) {
			case SandHoleHazardBehaviorStates.Idle:
                weapon_animator_.Play(weapon_off_state_name_);
				m_animator.Play(SandHoleHazardAnimatorControllerStates.sIdle, 0, 0f);
				// Idle turns Update off, so no pulling happens until Start turns it back on.
				enabled = false;
				break;
			case SandHoleHazardBehaviorStates.Start:
                weapon_animator_.Play(weapon_off_state_name_);
                m_animator.Play(SandHoleHazardAnimatorControllerStates.sStart, 0, 0f);
				enabled = true;
				break;
			case SandHoleHazardBehaviorStates.Triggered:
                weapon_animator_.Play(SandHoleHazardAnimatorControllerStates.sJawAttack);
                enabled = true;
				break;
            // End leaves Update running, but End is only set when the list is empty, so the loop
            // has no one to pull.
            case SandHoleHazardBehaviorStates.End:
                weapon_animator_.Play(weapon_off_state_name_);
				m_animator.Play(SandHoleHazardAnimatorControllerStates.sEnd, 0, 0f);
				enabled = true;
				break;
			}
		}

        public void Attack() {
        }

        /// <summary>
        /// Arms the weapon with a damage effect of damage_value_ owned by this hazard, plus a push
        /// effect built from Vector2.right and 0.
        /// </summary>
        public void WeaponAnimation_OnCollisionEnable_EventHandler(object sender, object parameter) {
			m_meleeWeapon.EnableWeapon(EffectUtility.CommonEffectAdapter(new DamageEffectDynamicData(this, damage_value_, null, Vector2.right, false, 0f),
			new PushEffectDynamicData(Vector2.right, 0f), null));
		}

		public void WeaponAnimation_OnCollisionDisable_EventHandler(object sender, object parameter) {
			m_meleeWeapon.DisableWeapon();
		}

		public void WeaponAnimation_OnAnimationEnd_EventHandler(object sender, object parameter) {
		}

		public DamageOwnerCategoryEnum GetOwnerType() {
			return DamageOwnerCategoryEnum.Hazard;
		}

		public MonoBehaviour GetMainComponent() {
			return this;
		}
	}

	/// <summary>
	/// Animator state hashes are computed once; the "Attack" hash is stored as sJawAttack and
	/// played on the weapon animator.
	/// </summary>
	public static class SandHoleHazardAnimatorControllerStates {
        public static int
        sIdle = Animator.StringToHash("Idle"),
        sTriggered = Animator.StringToHash("Triggered"),
        sStart = Animator.StringToHash("Start"),
        sEnd = Animator.StringToHash("End"),
        sJawAttack = Animator.StringToHash("Attack");
	}
}
