/*
 * Keeps a grid of equipable slots in step with the player's schematic items whose level is above
 * zero. It also keeps each slot's directional links to its grid neighbours, two character panels
 * and a play button. Show reuses slots by position, trims surplus slots from the end and appends
 * new ones, and every append or removal goes through the navigation helpers so links are added or
 * withdrawn in both directions. Neighbours are found from the slot index and the grid's
 * constraintCount, taken as row width, so slots_ must keep the grid's order. Awake must run before
 * Show, since it creates the slot list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using Priterix.Workshop;
using Priterix.Inventory;

namespace Priterix.UI
{
    public class CharacterSelectInventoryTab : MonoBehaviour
    {
        [SerializeField]
        private Valrarel.Handle.PrefabHandle equipment_slot_prefab_;
        [SerializeField]
        private GridLayoutGroup items_parent_;
        [SerializeField]
        private Image drag_visual_;
        [SerializeField]
        private UIElement edge_character_1_;
        [SerializeField]
        private UIElement edge_character_2_;
        [SerializeField]
        private UIElement play_button_;

        /// <summary>
        /// Slots in grid order; index i sits at column i % constraintCount and row i /
        /// constraintCount.
        /// </summary>
        private List<CharacterSelectEquipableComponent> slots_;
        #region accessors
        /// <summary>
        /// Static, so other code can reach the drag image without a reference to this tab; set in
        /// Awake, so the last tab to wake owns it.
        /// </summary>
        public static Image sDragVisual { get; private set; }
        /// <summary>
        /// Throws when no slot has been made yet, since it indexes the list directly.
        /// </summary>
        public CharacterSelectEquipableComponent pFirstItem
        { get { return slots_[0]; } }
        #endregion

        #region unity functions
        private void Awake()
        {
            slots_ = new List<CharacterSelectEquipableComponent>();
            sDragVisual = drag_visual_;
        }
        #endregion

        #region public
        public void Show()
        {
            gameObject.SetActive(true);
            // Only schematics with a level above zero get a slot; slot i shows items[i].
            List<SchematicInventoryItemAsset> items = InventoryComponent.sSingleton.GetItemsOfType<SchematicInventoryItemAsset>(
                s => s.pItemLevel > 0);
            //Change previously set schematics
            int i = 0;
            for (; i < items.Count && i < slots_.Count; ++i)
            {
                slots_[i].Show(items[i], this);
            }
            //Destroy remaining slots
            while (i < slots_.Count)
            {
                // i stays put here while each call shrinks slots_.Count until it equals i; for
                // example, 7 slots and 4 items destroys slots 6, 5 and 4.
                DestroyLastSlot();
            }
            //Create new ones if necessary
            for (; i < items.Count; ++i)
            {
                CreateNewSlot(items[i]);
            }
        }

        private void CreateNewSlot(SchematicInventoryItemAsset schematic)
        {
            CharacterSelectEquipableComponent equipment = equipment_slot_prefab_.AcquireInstance(false).GetComponent<CharacterSelectEquipableComponent>();
            // Added before linking, because AddSlotNavigations finds the new slot and its
            // neighbours through slots_ and its Count.
            slots_.Add(equipment);
            equipment.transform.SetParent(items_parent_.transform);
            equipment.Show(schematic, this);
            AddSlotNavigations(slots_.Count - 1);
        }

        private void DestroyLastSlot()
        {
            // Links are withdrawn while the slot is still in slots_, since the helpers read it at
            // Count - 1 and bound neighbours by Count.
            RemoveSlotNavigations(slots_.Count - 1);
            CharacterSelectEquipableComponent equipment = slots_[slots_.Count - 1];
            // Unity destroys the object at the end of the frame, but the list drops it at once
            // below.
            Destroy(equipment.gameObject);
            slots_.RemoveAt(slots_.Count - 1);
        }

        #region Navigation updates
        /// <summary>
        /// Links a newly appended slot; at its only call, index and slots_.Count - 1 name the same
        /// slot.
        /// </summary>
        private void AddSlotNavigations(int index)
        {
            AddInternalNavigations(index);
            CharacterSelectEquipableComponent slot = slots_[slots_.Count - 1];
            UINavigationData data;
            //If needed, add external navigations 
            if (index % items_parent_.constraintCount == 0)
            {
                // A slot in the first column (for example index 8 with constraintCount 4) links
                // both ways with both character panels.
                data = new UINavigationData();
                data.manual_direction_ = false;
                data.target_ = edge_character_1_;
                slot.GetUIElement().navigations_.Add(data);
                slot.GetUIElement().RefreshDirection(data);
                data = new UINavigationData();
                data.manual_direction_ = false;
                data.target_ = edge_character_2_;
                slot.GetUIElement().navigations_.Add(data);
                slot.GetUIElement().RefreshDirection(data);
                
                data = new UINavigationData();
                data.manual_direction_ = false;
                data.target_ = slot.GetUIElement();
                edge_character_1_.navigations_.Add(data);
                edge_character_1_.RefreshDirection(data);
                data = new UINavigationData();
                data.manual_direction_ = false;
                data.target_ = slot.GetUIElement();
                edge_character_2_.navigations_.Add(data);
                edge_character_2_.RefreshDirection(data);
            }
            if (index + items_parent_.constraintCount >= slots_.Count)
            {
                // No slot lies directly below, so the slot links both ways with the play button;
                // this holds for every freshly appended slot when constraintCount is at least 1.
                data = new UINavigationData();
                data.manual_direction_ = false;
                data.target_ = play_button_;
                slot.GetUIElement().navigations_.Add(data);
                slot.GetUIElement().RefreshDirection(data);
                data = new UINavigationData();
                data.manual_direction_ = false;
                data.target_ = slot.GetUIElement();
                play_button_.navigations_.Add(data);
                play_button_.RefreshDirection(data);
            }
        }

        /// <summary>
        /// Undoes AddSlotNavigations for the last slot: neighbours drop their link to it, and the
        /// panels and play button forget it.
        /// </summary>
        private void RemoveSlotNavigations(int index)
        {
            RemoveInternalNavigations(index);
            CharacterSelectEquipableComponent slot = slots_[slots_.Count - 1];
            UIElement.RemoveElementFromNavigations(edge_character_1_, slot.GetUIElement());
            UIElement.RemoveElementFromNavigations(edge_character_2_, slot.GetUIElement());
            UIElement.RemoveElementFromNavigations(play_button_, slot.GetUIElement());            
        }

        /// <summary>
        /// Each neighbour gets a link to the slot and the slot gets one back, with the direction
        /// refreshed after each add.
        /// </summary>
        private void AddInternalNavigations(int index)
        {
            CharacterSelectEquipableComponent slot = slots_[index];
            RunOnAdjacentSlots(index, (CharacterSelectEquipableComponent b) =>
                {
                    UINavigationData data = new UINavigationData();
                    data.manual_direction_ = false;
                    data.target_ = slot.GetUIElement();
                    b.GetUIElement().navigations_.Add(data);
                    b.GetUIElement().RefreshDirection(data);
                    data = new UINavigationData();
                    data.manual_direction_ = false;
                    data.target_ = b.GetUIElement();
                    slot.GetUIElement().navigations_.Add(data);
                    slot.GetUIElement().RefreshDirection(data);
                });
        }

        private void RemoveInternalNavigations(int index)
        {
            UIElement element = slots_[index].GetUIElement();
            // Clearing also drops the slot's links to the panels and play button; the caller
            // removes the links on their side.
            element.navigations_.Clear();

            RunOnAdjacentSlots(index, (CharacterSelectEquipableComponent b) =>
                {
                    // Walks backwards and removes only the first link found to the slot, matching
                    // the single link AddInternalNavigations gave each neighbour.
                    for (int i = b.GetUIElement().navigations_.Count - 1; i >= 0; --i)
                    {
                        if (b.GetUIElement().navigations_[i].target_ == element)
                        {
                            b.GetUIElement().navigations_.RemoveAt(i);
                            break;
                        }
                    }
                });
        }
        #endregion

        #region navigation slots
        /// <summary>
        /// Visits up to eight neighbours: left and right, then the three cells above, then the
        /// three below. For example, constraintCount 4 and index 5 visits 4, 6, 1, 0, 2, then 9, 8
        /// and 10 if they exist.
        /// </summary>
        private void RunOnAdjacentSlots(int index, Action<CharacterSelectEquipableComponent> command)
        {
            RunOnLeftAndRightSlots(index, command);
            //TOP
            if (index - items_parent_.constraintCount >= 0)
            {
                command.Invoke(slots_[index - items_parent_.constraintCount]);
                RunOnLeftAndRightSlots(index - items_parent_.constraintCount, command);
            }
            //BOTTOM
            if (index + items_parent_.constraintCount < slots_.Count)
            {
                command.Invoke(slots_[index + items_parent_.constraintCount]);
                RunOnLeftAndRightSlots(index + items_parent_.constraintCount, command);
            }
        }

        private void RunOnLeftAndRightSlots(int index, Action<CharacterSelectEquipableComponent> command)
        {
            // The column must be at least 1 for a left neighbour, so index 4 with constraintCount
            // 4 has none.
            if (index % items_parent_.constraintCount - 1 >= 0)
            {
                command.Invoke(slots_[index - 1]);
            }
            // A right neighbour must exist and stay in the same row; index 3 with constraintCount
            // 4 has none, since 4 starts the next row.
            if (index + 1 < slots_.Count && index % items_parent_.constraintCount + 1 < items_parent_.constraintCount)
            {
                command.Invoke(slots_[index + 1]);
            }
        }
        #endregion

        public void Hide()
        {
            // Slots are kept while hidden so the next Show can reuse them.
            gameObject.SetActive(false);
        }
        #endregion
    }
}
