/*
 * Drives one selectable key of a choice event. An owner first gives it a reward category and
 * itself through assignReward. A player touching the key's trigger then selects it, and the owner
 * disables the other keys. Activate plays the activation animation, and the trigger only becomes
 * pressable again once ActivateAnimationOver runs. OnDisabled turns the stored category into one
 * owner call: a reward, an ambush or blades.
 */
using Priterix.Loot;
using Priterix.Common;
using UnityEngine;
using Priterix.LevelGeneration;

namespace Priterix.InRunMinorEvents
{
	public class LadyAndTigerKey : MonoBehaviour 
	{

		/// <summary>
		/// State names handed to Animator.Play; each must match a state name in the key's animator
		/// controller.
		/// </summary>
		private static class AnimationNames
		{
			public static string keyIdle = "Idle";
			public static string keyTrigger = "Key Trigger";
			public static string keyDisable = "Key Disabling";
			public static string keyExplode = "Explode";
			public static string keyReward = "Key Lady";
			public static string keyEnemy = "Key Tiger Enemy";
            public static string keyActivate = "Key Activation";
		}

		[SerializeField]
		private Animator animator_ = null;

        [SerializeField]
        private Plugins.Physics.TriggerComponent trigger_ = null;

		[SerializeField]
		private ExplodeComponent explode_ = null;

		private LadyAndTiger owner_;
		/// <summary>
		/// Stays None until assignReward runs; with None, OnDisabled only switches the trigger off
		/// and calls nothing on the owner.
		/// </summary>
		private LadyAndTiger.LadyAndTigerRewards assignedReward = LadyAndTiger.LadyAndTigerRewards.None;

        private bool isSelected = false;


        // -------------------------------------------------------------------------

        public void assignReward(LadyAndTiger.LadyAndTigerRewards reward, LadyAndTiger owner)
		{
			assignedReward = reward;
			owner_ = owner;
		}

		// -------------------------------------------------------------------------

        public void OnKeyPressed(object sender, object parameter)
        {
            // The parameter is cast straight to Collider2D, so any other type throws; only
            // colliders tagged PlayerTag select the key.
            if (((Collider2D)parameter).CompareTag("PlayerTag"))
            {
                animator_.Play(AnimationNames.keyTrigger);
                isSelected = true;
                owner_.DisableUnselectedKeys(this);
            }
        }

        public void Activate()
        {
            animator_.Play(AnimationNames.keyActivate);
        }

        public void ActivateAnimationOver()
        {
            animator_.Play(AnimationNames.keyIdle);
            trigger_.enabled = true;
        }

        public void DisableKey()
		{
			animator_.Play(AnimationNames.keyDisable);
			trigger_.enabled = false;
		}

		public void OnDisabled()
		{
            trigger_.enabled = false;
            switch (assignedReward)
			{
				case LadyAndTiger.LadyAndTigerRewards.Chest:
					animator_.Play(AnimationNames.keyReward);
					owner_.SummonReward();
					break;
				case LadyAndTiger.LadyAndTigerRewards.Ambush:
					animator_.Play(AnimationNames.keyEnemy);
					owner_.Ambush();
					break;
				case LadyAndTiger.LadyAndTigerRewards.Blade:
					explode_.Explode(owner_);
					owner_.TriggerBlades();
					break;
				default:
					break;
			}

		}

		// -------------------------------------------------------------------------

	}
}
