/*
 * Keeps the player's relics: any number of passive relics, held in a list beside a parallel list
 * of their GUIDs, and at most one usable relic. Adding a relic reparents it under the holder, adds
 * one of its GUID to the shared InventoryComponent and registers for inventory changes. Removing
 * the item from the inventory is then what takes the relic out of this container. GUIDs are
 * indexed passive first, then the usable one. InitializeOnCreated must run before anything else,
 * since it creates the lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Valrarel.Pool;
using Priterix.Inventory;
using Valrarel.Utilities;

namespace Priterix.DivineRelic
{
    public class DivineRelicContainerComponent : MonoBehaviour
    {
        /// <summary>
        /// Every added relic is parented here at local position zero.
        /// </summary>
        private Transform m_parent;
        private UsableDivineRelicBase m_usableDivineRelic;

        private List<string> passive_divine_relic_guids_;
        /// <summary>
        /// Both lists are changed together in AddPassiveDivineRelic and RemovePassiveDiniveRelic,
        /// so index i names the same relic in each.
        /// </summary>
        private List<PassiveDivineRelicBase> passive_divine_relics_; // parallel to passive_divine_relic_guids_
        private string usable_divine_relic_guid_;

        public event PassiveDivineRelicStateChangeDelegate OnPassiveDivineRelicAdded;
        public event UsableDivineRelicStateChangeDelegate OnUsableDivineRelicAdded;

        /// <summary>
        /// Example: three passive relics plus a usable one give 4; with no usable GUID it is 3.
        /// </summary>
        public int pRelicCount { get { return string.IsNullOrEmpty(usable_divine_relic_guid_) ? passive_divine_relics_.Count : passive_divine_relics_.Count + 1; } }

        /// <summary>
        /// Subscribes on whichever usable relic is held now; with none this throws, and a relic
        /// replaced later keeps the callback.
        /// </summary>
        public void AddOnUsableDevineRelicActivatedCallback(UsableDivineRelicStateChangeDelegate callback)
        {
            m_usableDivineRelic.OnUseStarted += callback;
        }

        public void RemvoeOnUsableDevineRelicActivatedCallback(UsableDivineRelicStateChangeDelegate callback)
        {
            m_usableDivineRelic.OnUseStarted -= callback;
        }

        private void RaiseOnPassiveDivineRelicAdded(PassiveDivineRelicBase divine_relic)
        {
            if(OnPassiveDivineRelicAdded != null)
            {
                OnPassiveDivineRelicAdded(divine_relic);
            }
        }

        private void RaiseOnUsableDivineRelicAdded(UsableDivineRelicBase divine_relic)
        {
            if (OnUsableDivineRelicAdded != null)
            {
                OnUsableDivineRelicAdded(divine_relic);
            }
        }

        /// <summary>
        /// With two passive relics, indices 0 and 1 return their GUIDs, 2 returns the usable GUID
        /// if one is held, and anything higher throws.
        /// </summary>
        public string GetDivineRelicGUID(int index)
        {
            int passive_count = passive_divine_relic_guids_.Count;
            if(index < passive_count)
            {
                return passive_divine_relic_guids_[index];
            }
            else if (index == passive_count && !string.IsNullOrEmpty(usable_divine_relic_guid_))
            {
                return usable_divine_relic_guid_;
            }
            throw new Exception("Index is more than divine relic count.");
        }

        public void InitializeOnCreated(Transform parent)
        {
            m_parent = parent;
            passive_divine_relic_guids_ = new List<string>();
            passive_divine_relics_ = new List<PassiveDivineRelicBase>();
        }

        public void PreRelease()
        { // 放弃所有拥有的神器
            // Counts down from the last index, so the usable relic goes first. If each RemoveItem
            // shrinks the lists through the registered handlers, the lower indices stay valid.
            for(int i = pRelicCount - 1; i >= 0; i--)
            {
                InventoryComponent.sSingleton.RemoveItem(GetDivineRelicGUID(i));
            }
        }

        /// <summary>
        /// Releases every passive relic to the pool directly and forgets the usable one without
        /// dropping it; inventory entries are not touched here.
        /// </summary>
        private void Pool_OnRelease(object sender, object parameter)
        { // 放弃所有拥有的神器
            for (int i = passive_divine_relics_.Count - 1; i >= 0; i--)
            {
                RemovePassiveDiniveRelic(passive_divine_relics_[i]);
            }

            if (m_usableDivineRelic != null)
            {
                RemoveUsableRelic();
            }
        }

        public void PassiveRelicRemoved_EventHandler(InventoryComponent inventory, InventoryItemStateChangeEnum change, InventoryItemHandle item)
        {
            // Only removals matter; other kinds of change are ignored.
            if(change == InventoryItemStateChangeEnum.Removed)
            {
                // The cast throws if the item is not a DivineRelicInventoryItemHandle.
                string removed_guid = ((DivineRelicInventoryItemHandle)item).pGUID;
                for (int i = 0; i < passive_divine_relic_guids_.Count; i++)
                {
                    // The first matching GUID is removed and the search ends; an unknown GUID only
                    // logs a warning.
                    if (passive_divine_relic_guids_[i] == removed_guid)
                    {
                        Debug.Log("Removed relic " + passive_divine_relics_[i].name);
                        RemovePassiveDiniveRelic(passive_divine_relics_[i]);
                        return;
                    }
                }
                LogUtility.Log(LogUtility.GetComponentFullName(this), "Relic of GUID " + removed_guid + " is not contained in player.", LogTypeEnum.Warning);
            }
        }

        public void UsableRelicRemoved_EventHandler(InventoryComponent inventory, InventoryItemStateChangeEnum change, InventoryItemHandle item)
        {
            if (change == InventoryItemStateChangeEnum.Removed)
            {
                string removed_guid = ((DivineRelicInventoryItemHandle)item).pGUID;
                if (usable_divine_relic_guid_ == removed_guid)
                {
                    Debug.Log("Removed relic " + m_usableDivineRelic.name);
                    // The relic raises its dropped notification, then the slot is cleared; the
                    // relic object itself is not released to the pool here.
                    m_usableDivineRelic.RaiseOnDroped();
                    RemoveUsableRelic();
                }
                else
                {
                    LogUtility.Log(LogUtility.GetComponentFullName(this), "Relic of GUID " + removed_guid + " is not contained in player.", LogTypeEnum.Warning);
                }
            }
        }

        public void AddPassiveDivineRelic(PassiveDivineRelicBase passive_divine_relic)
        {
            // Order: place the relic, record it in both lists, add it to the inventory, listen for
            // its removal, then raise the added event.
            passive_divine_relic.pTransform.parent = m_parent;
            passive_divine_relic.pTransform.localPosition = Vector3.zero;

            passive_divine_relic_guids_.Add(passive_divine_relic.pGUID);
            passive_divine_relics_.Add(passive_divine_relic);
            InventoryComponent.sSingleton.AddItem(passive_divine_relic.pGUID, 1);
            InventoryComponent.sSingleton.RegisterOnChange(passive_divine_relic.pGUID, PassiveRelicRemoved_EventHandler);

            RaiseOnPassiveDivineRelicAdded(passive_divine_relic);
        }

        public void RemovePassiveDiniveRelic(PassiveDivineRelicBase passive_divine_relic)
        {
            // List.Remove drops the first match only. The inventory item is not removed here;
            // within this class, this runs after an inventory removal or on pool release.
            passive_divine_relic_guids_.Remove(passive_divine_relic.pGUID);
            passive_divine_relics_.Remove(passive_divine_relic);
            InventoryComponent.sSingleton.UnregisterOnChange(passive_divine_relic.pGUID, PassiveRelicRemoved_EventHandler);
            ObjectPool.sSingleton.ReleaseInstance(passive_divine_relic.gameObject);
        }

        public void AddUsableDivineRelic(UsableDivineRelicBase usable_divine_relic)
        {
            // Swaps relics: the held usable relic, if any, is dropped into the new relic's old
            // parent at its old position before the new one takes its place.
            DropUsableDivineRelic(usable_divine_relic.pTransform.parent, usable_divine_relic.pTransform.position);

            usable_divine_relic.pTransform.parent = m_parent;
            usable_divine_relic.pTransform.localPosition = Vector3.zero;

            m_usableDivineRelic = usable_divine_relic;
            usable_divine_relic_guid_ = usable_divine_relic.pGUID;
            InventoryComponent.sSingleton.AddItem(usable_divine_relic.pGUID, 1);
            InventoryComponent.sSingleton.RegisterOnChange(usable_divine_relic.pGUID, UsableRelicRemoved_EventHandler);

            RaiseOnUsableDivineRelicAdded(usable_divine_relic);
        }

        private void RemoveUsableRelic()
        {
            // Assumes a usable relic is held; every caller here checks or knows it is set.
            InventoryComponent.sSingleton.UnregisterOnChange(m_usableDivineRelic.pGUID, UsableRelicRemoved_EventHandler);
            m_usableDivineRelic = null;
            usable_divine_relic_guid_ = null;
        }

        private void DropUsableDivineRelic(Transform new_parent, Vector2 drop_position)
        {
            if(m_usableDivineRelic != null)
            {
                m_usableDivineRelic.Drop(new_parent, drop_position);
                RemoveUsableRelic();
            }
        }

        public void Use()
        {
            if(m_usableDivineRelic == null)
            {
                return;
            }

            // Without a usable relic, Use does nothing.
            m_usableDivineRelic.UseStart();
        }
    }
}
