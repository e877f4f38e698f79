// An item crafted in the workshop that a player character wears during a run: equipping applies its effect at the item's level, unequipping takes it back.
using UnityEngine;
using Priterix.Player;

namespace Priterix.Workshop
{
	public abstract class EquippableItemBase : MonoBehaviour
	{
		#region Fields

		// The item's row in the items table (LootStaticDataContainer.item_CSV_asset): its values per level.
		[SerializeField]
		protected int itemRow;

		protected PlayerBase mPlayer;

		#endregion

		#region Properties

		public int pItemRow { get { return itemRow; } }

		public PlayerBase pPlayer { get { return mPlayer; } }

		#endregion

		#region Methods

		public abstract void Equip(PlayerBase player_, int itemLevel_);

		public abstract void UnEquip();

		#endregion
	}
}
