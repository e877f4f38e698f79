/*
 * Runs a pooled poison pool. It loops its start animation until Damage is called. Damage switches
 * to the damage animation and starts the active timer. After active_time_ in enemy time, Update
 * plays the end animation and disables the weapon. MeleeWeaponEnable and MeleeWeaponDisable toggle
 * a circle weapon that deals damage_stat_ with this pool as its hazard-category owner. End returns
 * the object to the pool.
 */
using Valrarel.Data;
using Valrarel.Pool;
using UnityEngine;
using Priterix.Effect;
using Priterix.MaterialsAndShaders;
using Priterix.Utilities;
using Priterix.Weapon;

namespace Priterix.Champion.PoisonPoolPower
{
    public class PoisonPool : MonoBehaviour, IDamageOwner
    {
        private enum State
        {
            Start,
            Damage
        }

        [SerializeField]
		private CircleWeaponComponent weapon_;

        private StatAssetBase damage_stat_;

        [SerializeField] private float active_time_;

        [SerializeField]
        private Animator animator_;
        private State state_;
        private float start_time_;
        private bool is_started_;

        public void Pool_OnCreated_EventHandler(object sender, object parameter)
        {
            // Pool creation and acquisition both reset the weapon component and the started flag
            // through Started.
            Started();
        }

        public void Pool_OnAcquired_EventHandler(object sender, object parameter)
        {
            Started();
        }

        private void Awake()
        {
            state_ = State.Start;
        }

        private void Update()
        {
            // While in Start, the start animation is replayed and start_time_ restarts every
            // frame, so no active time accrues before Damage.
            if (state_ == State.Start)
            {
                animator_.Play(PoisonPoolAnimationStates.sStart);
                start_time_ = Time.pEnemy.pTime;
            }

            // Keeps replaying the end animation and disabling the weapon on every frame after the
            // time limit until End releases the object.
            if (is_started_ && Time.pEnemy.pTime - start_time_ >= active_time_)
            {
                animator_.Play(PoisonPoolAnimationStates.sEnd);
				weapon_.DisableWeapon ();
            }
        }

        /// <summary>
        /// Switches to the damage animation, starts the active timer and sets is_started_, which
        /// the time check in Update needs.
        /// </summary>
        public void Damage()
        {
            state_ = State.Damage;
            start_time_ = Time.pEnemy.pTime;
            
            animator_.Play(PoisonPoolAnimationStates.sDamage);

            is_started_ = true;
        }

        public void End()
        {
            ObjectPool.sSingleton.ReleaseInstance(gameObject);
        }

        public void MeleeWeaponEnable()
        {
			// The adapter wraps damage_stat_ with this pool as owner, a zero vector and a 0 value.
			weapon_.EnableWeapon (
				EffectUtility.CommonEffectAdapter(new DamageEffectDynamicData(this, damage_stat_, null, Vector2.zero, false, 0f), null, null)
				);
        }

        public void MeleeWeaponDisable()
        {
			weapon_.DisableWeapon ();
        }

        void Started()
        {
            weapon_.enabled = false;
            is_started_ = false;
        }

        /// <summary>
        /// Must be called before MeleeWeaponEnable so the weapon's damage uses the power's stat.
        /// </summary>
        public void SetDamageStat(StatAssetBase stat)
        {
            damage_stat_ = stat;
        }
        public DamageOwnerCategoryEnum GetOwnerType()
        {
        	// Pools report as hazards, unlike the ice shard and laser powers, which report as
        	// champion.
        	return DamageOwnerCategoryEnum.Hazard;
        }
        public MonoBehaviour GetMainComponent()
        {
        	return this;
        }
    }

    public static class PoisonPoolAnimationStates
    {
        public static readonly int sStart = Animator.StringToHash("Start");
        public static readonly int sDamage = Animator.StringToHash("Damage");
        public static readonly int sEnd = Animator.StringToHash("End");
    }
}
