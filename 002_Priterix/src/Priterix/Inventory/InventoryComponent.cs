/*
 * Keeps the player's item counts as a serialized list of item and count pairs, reached through a
 * static instance set in Awake, and notifies listeners per item GUID when items are added or
 * removed. Lookups compare item handles by reference equality. The string overloads first resolve
 * the GUID to an asset through the identifiable-asset collection manager. Listeners register by
 * GUID, which creates an events collection on demand, and a notification is raised only if such a
 * collection exists. CheckRequirements and TryPurchase combine lookups and removals so that a cost
 * is checked in full before any item is taken.
 */
namespace Priterix.Inventory
{
    public class InventoryComponent : UnityEngine.MonoBehaviour
    {
        [UnityEngine.SerializeField]
        [Valrarel.Data.MementoFieldAttribute]
        private System.Collections.Generic.List<InventoryItemAssetIntPair> items_;
        /// <summary>
        /// One entry per item GUID that has listeners; it is created on first registration and
        /// dropped once its last handler is removed.
        /// </summary>
        private System.Collections.Generic.List<InventoryItemEventsCollection> items_events_;

        /// <summary>
        /// The events list is built here and is not serialized, so every instance starts with no
        /// listeners.
        /// </summary>
        public InventoryComponent()
        {
            items_events_ = new System.Collections.Generic.List<InventoryItemEventsCollection>();
        }

        /// <summary>
        /// Assigned in Awake, so it stays null until an instance has woken, and the last instance
        /// to wake replaces any earlier one.
        /// </summary>
        public static InventoryComponent sSingleton { get; private set; }


        /// <summary>
        /// Linear scan that returns the count of the first pair holding this handle; an item that
        /// was never added gives 0.
        /// </summary>
        public int GetItemCount(InventoryItemHandle item)
        {
            for (int x = 0; x < items_.Count; x++)
            {
                if (items_[x].pPair1 == item)
                {
                    return items_[x].pPair2;
                }
            }
            return 0;
        }

        /// <summary>
        /// The is check matches subclasses of T as well, and results keep list order; when nothing
        /// matches, an empty list is returned rather than null.
        /// </summary>
        public System.Collections.Generic.List<T> GetItemsOfType<T>() where T : InventoryItemHandle
        {
            System.Collections.Generic.List<T> returnValue = new System.Collections.Generic.List<T>();
            for (int x = 0; x < items_.Count; x++)
            {
                if (items_[x].pPair1 is T)
                {
                    returnValue.Add((T)items_[x].pPair1);
                }
            }
            return returnValue;
        }

        /// <summary>
        /// The predicate only ever receives entries that already passed the type test, so it never
        /// sees a foreign item type.
        /// </summary>
        public System.Collections.Generic.List<T> GetItemsOfType<T>(System.Predicate<T> predicate) where T : InventoryItemHandle
        {
            System.Collections.Generic.List<T> returnValue = new System.Collections.Generic.List<T>();
            for (int x = 0; x < items_.Count; x++)
            {
                if (items_[x].pPair1 is T && predicate(((T)items_[x].pPair1)))
                {
                    returnValue.Add((T)items_[x].pPair1);
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Returns the first match in list order, or null when no entry matches or the inventory is
        /// empty.
        /// </summary>
        public T GetItemOfType<T>(System.Predicate<T> predicate) where T : InventoryItemHandle
        {
            for (int x = 0; x < items_.Count; x++)
            {
                if (items_[x].pPair1 is T && predicate(((T)items_[x].pPair1)))
                {
                    return (T)items_[x].pPair1;
                }
            }
            return null;
        }
        

        void Awake()
        {
            sSingleton = this;
        }


        /// <summary>
        /// Adds count to every entry holding this handle, or appends a new pair if none does. Added
        /// is raised only after the list changes, so a handler that calls GetItemCount sees the new
        /// total. A zero or negative count is applied as given, for example holding 3 and adding -1
        /// leaves 2.
        /// </summary>
        public void AddItem(InventoryItemHandle item, int count)
        {
            bool item_found = false;
            for (int x = 0; x < items_.Count; x++)
            {
                if (items_[x].pPair1 == item)
                {
                    items_[x].pPair2 += count;
                    item_found = true;
                }
            }
            if (item_found == false)
            {
                items_.Add(new InventoryItemAssetIntPair(item, count));
            }

            // Passing false means adding never creates an events collection; when no listener
            // exists for the GUID, nothing is raised.
            var event_collection = GetEventCollection(item.pGUID, false);
            if (event_collection != null)
            {
                event_collection.Raise(this, InventoryItemStateChangeEnum.Added, item);
            }
        }

        /// <summary>
        /// The explicit cast throws if the asset registered under this GUID is not an
        /// InventoryItemHandle.
        /// </summary>
        public void AddItem(string item_guid, int count)
        {
            var item = (InventoryItemHandle)Valrarel.Data.IdentifiableAssetCollectionManagerComponent.sSingleton.GetAsset(item_guid);
            AddItem(item, count);
        }


        /// <summary>
        /// Walks backwards so that RemoveAt inside RemoveItemAt does not shift entries that are
        /// still to be visited. Each removed stack raises its own Removed event, whatever its
        /// count.
        /// </summary>
        public void RemoveItems(System.Predicate<InventoryItemHandle> condition)
        {
            for (int x = items_.Count - 1; x >= 0; x--)
            {
                if (condition(items_[x].pPair1) == true)
                {
                    RemoveItemAt(x);
                }
            }
        }

        /// <summary>
        /// Subtracts count from the matching entry. At exactly zero the entry is removed, and below
        /// zero the entry is kept and an error is logged. For example, holding 3 and removing 2
        /// leaves 1, removing 3 deletes the entry, and removing 5 leaves -2 with a log. Removed is
        /// raised in every case.
        /// </summary>
        public void RemoveItem(InventoryItemHandle item, int count)
        {
            for (int x = 0; x < items_.Count; x++)
            {
                if (items_[x].pPair1 == item)
                {
                    items_[x].pPair2 -= count;
                    if (items_[x].pPair2 == 0)
                    {
                        items_.RemoveAt(x);
                    }
                    else if (items_[x].pPair2 < 0)
                    {
                        Valrarel.Utilities.LogUtility.Log(name, "Removed too many items from inventory. Item " + item.name + " is less than zero.", Valrarel.Utilities.LogTypeEnum.Error);
                    }

                    // Uses the item argument rather than items_[x], because that entry may already
                    // have been removed from the list.
                    var event_collection = GetEventCollection(item.pGUID, false);
                    if (event_collection != null)
                    {
                        event_collection.Raise(this, InventoryItemStateChangeEnum.Removed, item);
                    }
                }
            }
        }

        /// <summary>
        /// Drops the whole stack whatever its count, going through RemoveItemAt so that the Removed
        /// event fires.
        /// </summary>
        public void RemoveItem(InventoryItemHandle item)
        {
            for (int x = 0; x < items_.Count; x++)
            {
                if (items_[x].pPair1 == item)
                {
                    RemoveItemAt(x);
                }
            }
        }

        /// <summary>
        /// The item is read before RemoveAt so that its GUID is still available for the
        /// notification once the entry is gone.
        /// </summary>
        private void RemoveItemAt(int index)
        {
            var item = items_[index].pPair1;
            items_.RemoveAt(index);

            var event_collection = GetEventCollection(item.pGUID, false);
            if (event_collection != null)
            {
                event_collection.Raise(this, InventoryItemStateChangeEnum.Removed, item);
            }
        }
        public void RemoveItem(string item_guid)
        {
            RemoveItem((InventoryItemHandle)Valrarel.Data.IdentifiableAssetCollectionManagerComponent.sSingleton.GetAsset(item_guid));
        }
        
        /// <summary>
        /// Creates the events collection on first registration, so handlers can listen for items
        /// that are not held yet.
        /// </summary>
        public void RegisterOnChange(string item_guid, InventoryItemStateChangedDelegate event_handler)
        {
            GetEventCollection(item_guid, true).RegisterOnChange(event_handler);
        }

        /// <summary>
        /// When DeRegisterOnChange reports that no handlers remain, the collection is dropped, so
        /// later adds and removes of that item raise nothing.
        /// </summary>
        public void UnregisterOnChange(string item_guid, InventoryItemStateChangedDelegate event_handler)
        {
            var event_collection = GetEventCollection(item_guid, false);
            if (event_collection != null)
            {
                if (event_collection.DeRegisterOnChange(event_handler) == false)
                {
                    RemoveEventCollection(event_collection);
                }
            }
        }

        /// <summary>
        /// Linear search by GUID string equality; with create_if_not_exist false it can return
        /// null, which every caller checks.
        /// </summary>
        private InventoryItemEventsCollection GetEventCollection(string item_guid, bool create_if_not_exist)
        {
            var event_collection = items_events_.Find((InventoryItemEventsCollection events) => { return events.pItemGUID == item_guid; });
            if (event_collection == null && create_if_not_exist)
            {
                event_collection = new InventoryItemEventsCollection(item_guid);
                items_events_.Add(event_collection);
            }
            return event_collection;
        }

        private void RemoveEventCollection(InventoryItemEventsCollection events_collection)
        {
            items_events_.Remove(events_collection);
        }


        /// <summary>
        /// Returns false at the first requirement whose held count is below the required count; an
        /// empty list is always met. For example, holding 4 and needing 5 gives false.
        /// </summary>
        public bool CheckRequirements(System.Collections.Generic.List<InventoryItemAssetIntPair> req_items_count_)
        {
            for (int x = 0; x < req_items_count_.Count; x++)
            {
                int count = GetItemCount(req_items_count_[x].pPair1);
                if (count < req_items_count_[x].pPair2)
                {
                    return false;
                }
            }
            return true;
        }


        /// <summary>
        /// Every requirement is checked before anything is removed, so on false the inventory is
        /// untouched. On true, each required count is subtracted through RemoveItem, which raises
        /// one Removed event per requirement.
        /// </summary>
        public bool TryPurchase(System.Collections.Generic.List<InventoryItemAssetIntPair> req_items_count_)
        {
            if (CheckRequirements(req_items_count_) == true)
            {
                for (int x = 0; x < req_items_count_.Count; x++)
                {
                    RemoveItem(req_items_count_[x].pPair1, req_items_count_[x].pPair2);
                }
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
