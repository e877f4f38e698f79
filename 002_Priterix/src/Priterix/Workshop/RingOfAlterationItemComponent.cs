/*
 * Equippable ring that multiplies the player's health-globe heal factor while worn and grants a
 * timed damage multiplier after each health globe pickup. Its values come from the item CSV at the
 * equipped level. Each pickup starts or refreshes the bonus window, and Update removes the bonus
 * once no globe has been taken for bonusTime. UnEquip undoes every modifier and pools the object.
 */
using UnityEngine;
using UnityEngine.UI;
using Valrarel.Handle;
using FMOD;
using Priterix;
using Valrarel.Data;
using Priterix.Stat;
using Priterix.Effect;
using Priterix.Player;
using Priterix.Loot;


namespace Priterix.Workshop
{
	public class RingOfAlterationItemComponent : EquippableItemBase
	{
		private float lastHealthGlobeTime;
		private bool bonusIsActive;

		private float dmgModifierValue;
		private StatModifier dmgModifier;

		private float bonusTime;

		private float hgFactorModifierValue;
		private StatModifier hgFactorModifier;

		public override void Equip(PlayerBase player_, int itemLevel_)
		{

			mPlayer = player_;
			// Keys: itemRow gives the damage factor, itemRow*1000+1 the bonus duration, and
			// itemRow*1000+2 the heal factor. For example, row 7 reads keys 7, 7001 and 7002.
			this.dmgModifierValue = LootStaticDataContainer.sSingleton.item_CSV_asset.GetItemByKey(itemLevel_, this.itemRow);
			this.bonusTime = LootStaticDataContainer.sSingleton.item_CSV_asset.GetItemByKey(itemLevel_, this.itemRow*1000 + 1);
			this.hgFactorModifierValue = LootStaticDataContainer.sSingleton.item_CSV_asset.GetItemByKey(itemLevel_, this.itemRow*1000 + 2);

			hgFactorModifier = new StatModifier (StatModifierType.Multiplying, hgFactorModifierValue);
			dmgModifier = new StatModifier (StatModifierType.Multiplying, dmgModifierValue);

			mPlayer.pStatsComponent.FindStat(StatEnum.HG_HealFactor).pModification.AddModifier (hgFactorModifier);

			mPlayer.pHealth.OnHealthGlobeAcquired += OnHealthGlobeAcquired;


			bonusIsActive = false;

		}

		public void OnHealthGlobeAcquired ()
		{
			// Adding the modifier only while the bonus is inactive keeps a single copy of it, and
			// repeated pickups just reset the timer.
			if (!bonusIsActive)
			{
				// The damage modifier goes on the character's stats from StatStaticDataContainer,
				// not on mPlayer's stats component, so both removals target that same place.
				StatStaticDataContainer.sSingleton.GetPlayerStats (mPlayer.pPlayerDescription.pPlayerCharacterEnum).GetStat (StatEnum.BaseDamage).pModification.AddModifier (dmgModifier);
				bonusIsActive = true;
			}

			lastHealthGlobeTime = Time.pLevel.pTime;
		}

		public void Update()
		{
			// Example: with bonusTime 5 and the last pickup at 10, the bonus is removed once level
			// time passes 15.
			if (bonusIsActive && (Time.pLevel.pTime - lastHealthGlobeTime) > bonusTime)
			{
				StatStaticDataContainer.sSingleton.GetPlayerStats (mPlayer.pPlayerDescription.pPlayerCharacterEnum).GetStat (StatEnum.BaseDamage).pModification.RemoveModifier (dmgModifier);
			
				bonusIsActive = false;
			}
		}

		public override void UnEquip ()
		{
			if (bonusIsActive)
			{
				StatStaticDataContainer.sSingleton.GetPlayerStats (mPlayer.pPlayerDescription.pPlayerCharacterEnum).GetStat (StatEnum.BaseDamage).pModification.RemoveModifier (dmgModifier);
				bonusIsActive = false;
			}
			mPlayer.pStatsComponent.FindStat(StatEnum.HG_HealFactor).pModification.RemoveModifier (hgFactorModifier);

			mPlayer.pHealth.OnHealthGlobeAcquired -= OnHealthGlobeAcquired;
			Valrarel.Pool.ObjectPool.sSingleton.ReleaseInstance (this.gameObject);
		}
			
	}

}
