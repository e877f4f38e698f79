/*
 * Defines how an item holder receives an item handle, and a change notification that carries the
 * inventory, whether an item was added or removed, and the item itself.
 */
namespace Priterix.Inventory {
	public interface IInventoryItemHolder {
		void SetItemAsset( InventoryItemHandle asset );
	}

	//======================================================================================
	// InventoryDefReason.cs
	//======================================================================================
	//
	public enum InventoryItemStateChangeEnum {
		Added,   // 아이템이 추가되었음.
		Removed, // 아이템이 제거되었음.
	}
	public delegate void InventoryItemStateChangedDelegate( InventoryComponent inventory, InventoryItemStateChangeEnum change, InventoryItemHandle item );
}
