/*
 * Ring that, while equipped, adds health regeneration and physical damage reduction from the item
 * CSV and places a zero multiplier on the health globe multiplier stat. UnEquip removes the same
 * three modifier objects and returns the ring to the pool.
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
	public class RingOfRegenerationItemComponent : EquippableItemBase
	{
		float hpregenModifierValue;
		float damageReductionModifierValue;

		StatModifier hpregenModifier;
		StatModifier globeDropRateModifier;
		StatModifier damageReductionModifier;

		[SerializeField] StatAssetBase healthGlobeMultiplierStat;

		public override void Equip(PlayerBase player_, int itemLevel_)
		{
			mPlayer = player_;
			this.hpregenModifierValue = LootStaticDataContainer.sSingleton.item_CSV_asset.GetItemByKey (itemLevel_, this.itemRow);
			this.damageReductionModifierValue = LootStaticDataContainer.sSingleton.item_CSV_asset.GetItemByKey (itemLevel_, this.itemRow*1000 + 1);


			hpregenModifier = new StatModifier (StatModifierType.Additive, hpregenModifierValue);
			// A multiplying modifier with value 0, stored so that UnEquip can remove this exact
			// instance.
			globeDropRateModifier	= new StatModifier (StatModifierType.Multiplying, 0);
			damageReductionModifier = new StatModifier (StatModifierType.Additive, damageReductionModifierValue);
			
			mPlayer.pStatsComponent.FindStat (StatEnum.HealthRegeneration).pModification.AddModifier (hpregenModifier);
			mPlayer.pStatsComponent.FindStat (StatEnum.PhysicalDamageReduction).pModification.AddModifier (damageReductionModifier);
			// The globe stat is a serialized asset rather than one of the player's stats, so this
			// modifier affects whatever reads that asset.
			healthGlobeMultiplierStat.pModification.AddModifier (globeDropRateModifier);
		}

		public override void UnEquip ()
		{
			// Removal relies on the instances created in Equip, so UnEquip must only follow a
			// matching Equip.
			mPlayer.pStatsComponent.FindStat (StatEnum.HealthRegeneration).pModification.RemoveModifier (hpregenModifier);
			mPlayer.pStatsComponent.FindStat (StatEnum.PhysicalDamageReduction).pModification.RemoveModifier (damageReductionModifier);
			healthGlobeMultiplierStat.pModification.RemoveModifier (globeDropRateModifier);

			Valrarel.Pool.ObjectPool.sSingleton.ReleaseInstance (this.gameObject);
		}			
	}

}
