/*
 * A pooled ground-corruption effect driven by its Animator. AttackStart records the DarkWizard
 * owner and plays the start clip. Animation events then advance it to Attack and, when it
 * finishes, back to Stable, releasing it to the ObjectPool. While it is in Attack, Update calls
 * Attacking on every frame. EnableWeaponCollision builds its damage from the owner's Damage stat,
 * so it relies on AttackStart having set owner_.
 */
using UnityEngine;
using Valrarel;
using Valrarel.Pool;
using Priterix.Utilities;
using Priterix.Stat;
using Priterix.Weapon;

namespace Priterix.Enemy{
	public static class DarkWizardGroundCorruptionAnimatorStates{
		public static int sAttack = Animator.StringToHash("Attack");
		public static int sAttackStart = Animator.StringToHash("AttackStart");
	}

	public class DarkWizardGroundCorruption : MonoBehaviour {
		enum State{
			Stable,
			AttackStart,
			Attack
		}

		Animator animator_;
		[SerializeField] CircleWeaponComponent m_meleeWeapon;
		State state_;
		DarkWizard owner_;
		
		void Awake(){
			state_ = State.Stable;
			animator_ = GetComponent<Animator>();
		}
		
		public void AttackStart(DarkWizard owner){
			owner_ = owner;
			state_ = State.AttackStart;
			animator_.Play (DarkWizardGroundCorruptionAnimatorStates.sAttackStart);
		}
		
		public void AnimationEvent_AttackStartDone(){
			state_ = State.Attack;			
		}
		
		public void Attacking(){
			animator_.Play(DarkWizardGroundCorruptionAnimatorStates.sAttack);
		}
		
		public void AnimationEvent_AttackDone(){
			state_ = State.Stable;
			// The state is reset to Stable before release, so a reused instance does not enter
			// Update still in Attack.
			ObjectPool.sSingleton.ReleaseInstance(gameObject, false);
		}

		void Update(){
			if(state_ == State.Attack){
				Attacking();
			}
		}

		public void EnableWeaponCollision(){
			m_meleeWeapon.EnableWeapon(
				EffectUtility.CommonEffectAdapter(new Effect.DamageEffectDynamicData(owner_, 
				                                                                     owner_.pStatsComponent.FindStat(StatEnum.Damage))));

		}
		
		public void DisableWeaponCollision(){
			m_meleeWeapon.DisableWeapon();
		}
		
		public void AnimationEnd_EventHandler(object sender, object paramter){
			owner_.CorruptionAnimationEnd();
		}
	}
}
