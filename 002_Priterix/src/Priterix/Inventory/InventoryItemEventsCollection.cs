/*
 * Holds the change handlers registered for one item GUID and invokes all of them when the
 * inventory reports that item being added or removed.
 */
namespace Priterix.Inventory
{
    public class InventoryItemEventsCollection
    {
        public InventoryItemEventsCollection(string item_guid)
        {
            pItemGUID = item_guid;
        }

        public string pItemGUID { get; private set; }
        
        public void RegisterOnChange(InventoryItemStateChangedDelegate event_handler)
        {
            on_change_ += event_handler;
        }

        /// <summary>
        /// Returns whether any handler is still subscribed after the removal; the inventory
        /// discards this collection when the result is false.
        /// </summary>
        public bool DeRegisterOnChange(InventoryItemStateChangedDelegate event_handler)
        {
            on_change_ -= event_handler;
            return on_change_ != null;
        }

        public void Raise(InventoryComponent inventory, InventoryItemStateChangeEnum change, InventoryItemHandle item)
        {
            on_change_(inventory, change, item);
        }

        event InventoryItemStateChangedDelegate on_change_;
    }
}
