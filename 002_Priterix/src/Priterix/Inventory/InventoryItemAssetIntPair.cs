/*
 * Serializable pairing of an item handle with an integer count, used both for held stacks and for
 * required amounts.
 */
namespace Priterix.Inventory
{
    [System.Serializable]
    public class InventoryItemAssetIntPair : Valrarel.Pair<InventoryItemHandle, int>
    {
        public InventoryItemAssetIntPair(InventoryItemHandle item, int count) : base(item,count)
        {
        }
        
        public InventoryItemAssetIntPair() { }
    }
}
