/*
 * Inventory entry for a craftable schematic. It holds the item prefab, display art, CSV row and an
 * upgrade level. GetRequirements turns the current level into common, rare and epic part costs
 * read from the item CSV. AcquireItemInstance creates the actual item from the prefab handle.
 */
using System.Collections.Generic;
using UnityEngine;
using Valrarel.Data;
using Priterix.Inventory;
using Priterix.Loot;
using Valrarel;
using Valrarel.Handle;

namespace Priterix.Workshop
{
	public class SchematicInventoryItemAsset : InventoryItemHandle 
	{
		[SerializeField] private PrefabHandle 	item_prefab_handle_;
		[SerializeField] private string 		description_;
		[SerializeField] private Sprite 		craft_icon_;
		[SerializeField] private Sprite 		thumbnail_;

		[SerializeField] private int			item_row_;
		[MementoField] private int 				item_level_;
		[SerializeField] private int 			max_item_level_ = 3;

		public string pDescription { get { return this.description_; } }
		public Sprite pCraftIcon { get { return this.craft_icon_; } }
		public Sprite pThumbnail { get { return this.thumbnail_; } }

		public int pItemRow {get { return this.item_row_;} }
		public int pItemLevel { get { return this.item_level_; } set { this.item_level_ = value;} }
		public int pMaxItemLevel { get { return this.max_item_level_; } }


		public void ResetToDefault()
		{
			this.item_level_ = 0;
		}

		public GameObject AcquireItemInstance(bool pool_only)
		{
			InventoryStaticDataContainer container = InventoryStaticDataContainer.sSingleton;
			GameObject instance = item_prefab_handle_.AcquireInstance (pool_only);

			return instance;
		}

		public List<InventoryItemAssetIntPair> GetRequirements()
		{

			// Requirements exist only for levels 0 to 2; from level 3 up the method returns null,
			// whatever max_item_level_ says.
			if (this.item_level_ < 3)
			{
				List<InventoryItemAssetIntPair> requirements = new List<InventoryItemAssetIntPair> ();
				// The level selects a block of three first arguments: level 0 reads 10, 11 and 12,
				// and level 1 reads 13, 14 and 15, each at this item's row. The values are cast to
				// int.
				requirements.Add (new InventoryItemAssetIntPair(LootStaticDataContainer.sSingleton.pCommonPartInventoryAsset, 		(int)LootStaticDataContainer.sSingleton.item_CSV_asset.GetItemByKey(10 + item_level_*3, this.pItemRow)));
				requirements.Add (new InventoryItemAssetIntPair(LootStaticDataContainer.sSingleton.pRarePartInventoryAsset, 		(int)LootStaticDataContainer.sSingleton.item_CSV_asset.GetItemByKey(11 + item_level_*3, this.pItemRow)));
				requirements.Add (new InventoryItemAssetIntPair(LootStaticDataContainer.sSingleton.pEpicPartInventoryAsset, 		(int)LootStaticDataContainer.sSingleton.item_CSV_asset.GetItemByKey(12 + item_level_*3, this.pItemRow)));
				return requirements;
			}
			else
			{
				return null;
			}
		}
	}
}
