/*
 * A sanctuary that converts inventory gems, one per interaction, into a souls stat and shows
 * progress through cumulative level thresholds on a world-space HUD bar. Discovery creates the
 * HUD, sets the bar and plays the Trigger animation. When that animation ends, interaction is
 * enabled unless the last threshold has been reached. In editor mode, Start disables the
 * interactible and discovers the sanctuary immediately.
 */
using UnityEngine;
using Priterix.Inventory;
using Valrarel.Data;
using Valrarel.Pool;
using Priterix.LevelGeneration;
using Priterix.Utilities;
using Priterix.UI;
using Priterix.GameManager;

namespace Priterix.Sanctuary
{
	public class Sanctuary : MonoBehaviour
	{
		[SerializeField]
		private InventoryItemHandle gemInventoryAsset;
		[SerializeField]
		private SanctuaryHUDController hudController;
		[SerializeField]
		private SerializableStatAsset sanctuaryLevel;
		[SerializeField]
		private SerializableStatAsset currentSanctuarySoulsValue;
		[SerializeField]
		private SerializableStatAsset[] abilityPoints;
		[SerializeField]
		private Animator mAnimator;
		[SerializeField]
		private InGameInteractibleComponent mInteractible;
		/// <summary>
		/// Cumulative soul totals ending each level band: 0–3, 3–8 and 8–21.
		/// </summary>
		[SerializeField]
		int[] levelGemRequirements = { 3, 8, 21 };

		private void Start()
		{
			if (GameManagerComponent.sSingleton.pMode == GameModeEnum.EditorMode)
			{
				mInteractible.enabled = false;
				OnDiscovered(this, true);
			}
		}

		/// <summary>
		/// Interaction stays off until the trigger animation finishes.
		/// </summary>
		public void OnAcquiredFromPool( object sender, object parameter )
		{
			mInteractible.enabled = false;
		}

		public void OnDiscovered(object sender, object parameter)
		{
			if (!this.isActiveAndEnabled)
				return;
			// The parameter is unboxed as bool, and only true creates the HUD.
			if ((bool)parameter)
			{
				hudController.CreateHUD();
                setValue();
                mAnimator.Play("Trigger");
			}
		}

		public void OnTriggerAnimationOver(object sender, object parameter)
		{
			if (currentSanctuarySoulsValue.GetValue() < levelGemRequirements[levelGemRequirements.Length -1])
			{
				GetComponentInChildren<InGameInteractibleComponent>().enabled = true;
			}
			mAnimator.Play("Idle");
		}

		/// <summary>
		/// Returns the index of the first threshold above the souls value: 5 souls gives 1 and 2
		/// souls gives 0. It returns -1 once the value reaches 21.
		/// </summary>
		private int getCurrentLevel()
		{
			for (int i = 0; i < levelGemRequirements.Length; i++)
			{
				if (currentSanctuarySoulsValue.GetValue() < levelGemRequirements[i])
				{
					return i;
				}
			}
			return -1;
		}
		/// <summary>
		/// Width of a band: level 1 spans 8 − 3 = 5 souls.
		/// </summary>
		private int getCurrentPeriod(int level)
		{
			if (level == 0) return levelGemRequirements[level];
			else
				return levelGemRequirements[level] - levelGemRequirements[level - 1];

		}

		private void setValue()
		{
			float value = 0f;

			int level = getCurrentLevel();

			if (level > 0)
			{
				// Progress inside the current band: 5 souls at level 1 gives (5 − 3) over 5.
				value = (currentSanctuarySoulsValue.GetValue() - levelGemRequirements[level - 1]) / getCurrentPeriod(level);
			} else if (level == 0)
			{
				value = (currentSanctuarySoulsValue.GetValue()) / levelGemRequirements[level];
			} else
			{
				// Past every threshold the bar shows as full.
				value = 1f;
			}

			Color color;
			// The completed level (-1) falls to the default case and shows white, like level 0.
			switch (level)
			{
				case 0:
					color = Color.white;
					break;
				case 1:
					color = Color.red;
					break;
				case 2:
					color = Color.green;
					break;
				default:
					color = Color.white;
					break;
			}
			hudController.SetValue(value, color);
		}

		public void OnInteraction(object sender, object parameters)
		{

			var gems = InventoryComponent.sSingleton.GetItemCount(gemInventoryAsset);
			// With no gems in the inventory nothing changes.
			if (gems < 1)
				return;

			int prevLevel = getCurrentLevel();

			currentSanctuarySoulsValue.AddValue(1);
			InventoryComponent.sSingleton.RemoveItem(gemInventoryAsset, 1);

			setValue();
			
			// The level stat grows when a gem crosses a threshold, including the last one, where
			// the level turns -1: 7 souls plus one gem gives 8, level 1 becomes 2, and the stat
			// gains 1.
			if (prevLevel != getCurrentLevel())
            {
				sanctuaryLevel.AddValue(1);
			}
		}

		void OnRelease( object sender, object parameter )
		{
			hudController.RemoveHUD();
		}
	}
}
