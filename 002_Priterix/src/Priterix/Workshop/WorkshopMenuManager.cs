/*
 * Runs the workshop screen. On show it pushes a cloned camera handle, fills a grid of schematic
 * buttons from the inventory and gives UI focus to the first button, or to the exit button when
 * there are none. Buttons are reused across openings and are only added or removed at the end of
 * the list; each addition or removal links or unlinks grid neighbours using the grid's column
 * count. Selecting a button stores its schematic and rewrites the description, the cost texts and
 * the purchase button, and a successful purchase refreshes them. Hiding pops the menu and the
 * camera, and the cancel input or the exit button saves before leaving.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Valrarel.Handle;
using Priterix.Sound;
using Priterix.CameraManager;
using Priterix.Castle;
using Priterix.Inventory;
using Priterix.King;
using Priterix.GameManager;
using Priterix.UI;
using FMOD;
using FMODAudio = Valrarel.FMOD;

namespace Priterix.Workshop
{
    public class WorkshopMenuManager : MonoBehaviour, IMenu
    {
        #region Declarations
        [SerializeField] PrefabHandle schematic_button_prefab_;
        [SerializeField] RectTransform schematic_parent_;
        [SerializeField] Text descroption_text_;
        [SerializeField] Image selected_image_;
        [SerializeField] RectTransform purchase_button_;
        [SerializeField] Text common_cost_;
        [SerializeField] Text rare_cost_;
        [SerializeField] CameraHandle camera_handle_;
        [SerializeField] UIElement exit_button_;
        /// <summary>
        /// Its constraintCount is used as the number of columns when finding neighbours.
        /// </summary>
        [SerializeField] GridLayoutGroup items_parent_;

        /// <summary>
        /// Show and hide toggle this canvas instead of deactivating the object.
        /// </summary>
        Canvas canvas_;
        /// <summary>
        /// List order matches grid order, which the neighbour arithmetic depends on.
        /// </summary>
        List<WorkshopSchematicButton> schematic_buttons_;
        SchematicInventoryItemAsset selected_schematic_;
        #endregion

        #region Properties
        public static WorkshopMenuManager sSingleton { get; set; }
        #endregion

        /// <summary>
        /// MonoBehaviour Awake
        /// </summary>
        void Awake()
        {
            sSingleton = this;
            this.canvas_ = this.GetComponent<Canvas>();

            this.schematic_buttons_ = new List<WorkshopSchematicButton>();
        }

        /// <summary>
        /// Connects schematic button at the index with adjacent slots.
        /// </summary>
        /// <param name="index"></param>
        private void AddInternalNavigations(int index)
        {
            WorkshopSchematicButton slot = this.schematic_buttons_[index];
            // Links the slot and each neighbour in both directions; manual_direction_ is false, so
            // RefreshDirection works out the direction.
            this.RunOnAdjacentSlots(index, (WorkshopSchematicButton b) => {
                UINavigationData nav = new UINavigationData();
                nav.manual_direction_ = false;
                nav.target_ = slot.GetUIElement();
                b.GetUIElement().navigations_.Add(nav);
                b.GetUIElement().RefreshDirection(nav);

                nav = new UINavigationData();
                nav.manual_direction_ = false;
                nav.target_ = b.GetUIElement();
                slot.GetUIElement().navigations_.Add(nav);
                slot.GetUIElement().RefreshDirection(nav);
            });
        }

        /// <summary>
        /// Removes the connecting navigation from schematic button at the given index and adjacent schematic buttons.
        /// </summary>
        /// <param name="index"></param>
        private void RemoveInternalNavigations(int index)
        {
            // Clears the slot's own links, then removes from each neighbour the most recent link
            // that targets this slot.
            UIElement element = this.schematic_buttons_[index].GetUIElement();
            element.navigations_.Clear();
            this.RunOnAdjacentSlots(index, (WorkshopSchematicButton b)=>
            {
                for (int i = b.GetUIElement().navigations_.Count-1; i >= 0; --i)
                {
                    if (b.GetUIElement().navigations_[i].target_ == element)
                    {
                        b.GetUIElement().navigations_.RemoveAt(i);
                        break;
                    }
                }
            }
            );
        }

        /// <summary>
        /// Runs a command on 6 surrounding schematic buttons.
        /// </summary>
        /// <param name="index"></param>
        /// <param name="command"></param>
        private void RunOnAdjacentSlots(int index, Action<WorkshopSchematicButton> command )
        {
            // Visits left and right, then the slot one row up with its left and right, then one
            // row down with its left and right, up to eight in all. With 4 columns and index 5
            // this is 4 and 6, then 1 with 0 and 2, then 9 with 8 and 10 where they exist.
            this.RunOnLeftAndRightSlots(index, command);
            if (index - this.items_parent_.constraintCount >= 0)
            {
                command( this.schematic_buttons_[ index - this.items_parent_.constraintCount ] );
                this.RunOnLeftAndRightSlots(index - this.items_parent_.constraintCount, command);
            }
            if (index + this.items_parent_.constraintCount < this.schematic_buttons_.Count)
            {
                command( this.schematic_buttons_[ index + this.items_parent_.constraintCount ] );
                this.RunOnLeftAndRightSlots(index + this.items_parent_.constraintCount, command);
            }
        }

        /// <summary>
        /// Runs a command on adjacent schematic buttons at the current level.
        /// </summary>
        /// <param name="index"></param>
        /// <param name="command"></param>
        private void RunOnLeftAndRightSlots(int index, Action<WorkshopSchematicButton> command )
        {
            // True unless the slot is in the first column; index 4 with 4 columns gives 0 - 1 and
            // is skipped.
            if (index % this.items_parent_.constraintCount - 1 >= 0)
            {
                command( this.schematic_buttons_[ index - 1 ] );
            }
            // The right neighbour has to exist and not wrap to the next row. With 4 columns, index
            // 3 gives 3 % 4 + 1 = 4, which is not less than 4, so index 4 is not visited.
            if (index + 1 < this.schematic_buttons_.Count && index % this.items_parent_.constraintCount + 1 < this.items_parent_.constraintCount )
            {
                command( this.schematic_buttons_[ index + 1 ] );
            }
        }

        public void ExitButton_EventHandler(object sender, object parameter)
        {
            // Progress is saved before the menu is hidden.
            GameManagerComponent.sSingleton.Save();
            GameFlowInterface.Scenes.Home.HideWorkshopMenu();
        }

        public void HFSMCall_Show()
        {
            this.canvas_.enabled = true;
            // Copies the active camera handle and pushes the copy; HFSMCall_Hide pops it again.
            this.camera_handle_.CloneFromHandle(CameraManagerComponent.sSingleton.pHandleStack.pActiveHandle);
            this.camera_handle_.Push();

            // Buttons are built before focus is pushed, so index 0 exists when it is checked.
            this.ShowScematics();
            if (this.schematic_buttons_.Count > 0)
            {
                UIManager.sSingleton.PushUIElement( this, this.schematic_buttons_[ 0 ].GetUIElement(), InputHandling.InputFoundationComponent.sSingleton.pUIPackage.pJoystickMode );
            }
            else
            {
                UIManager.sSingleton.PushUIElement( this, this.exit_button_, false );
            }
        }

        public void HFSMCall_Hide()
        {
            UIManager.sSingleton.PopUIMenu( this );
            this.canvas_.enabled = false;
            this.camera_handle_.PopAndTransition( CargoComponent.sSingleton.pTransitionCameraPrefab );
        }

        private void ShowScematics()
        {
            // Existing buttons are reused, and a new slot is created only when the list is longer
            // than the pool.
            List<SchematicInventoryItemAsset> list = InventoryComponent.sSingleton.GetItemsOfType<SchematicInventoryItemAsset>();
            int i = 0;
            for (; i < list.Count; ++i)
            {
                if (i >= this.schematic_buttons_.Count)
                {
                    this.CreateNewSlot(i);
                }
                // The light prefab's transform supplies the scale each button copies.
                this.schematic_buttons_[i].Initialize(list[i], this.schematic_button_prefab_.GetLightPrefab().transform);
            }
            // i now equals the list size, so surplus buttons are removed from the end until the
            // counts match.
            while (i < this.schematic_buttons_.Count)
            {
                this.DestroyLastSlot();
            }
            if (this.schematic_buttons_.Count > 0)
            {
                // Selected forwards to SelectSchematic, so the first schematic's details are shown
                // on opening.
                this.schematic_buttons_[ 0 ].Selected();
            }
            else
            {
                // With no schematics nothing can be bought, so the purchase button is hidden.
                this.purchase_button_.gameObject.SetActive( false );
            }
            
        }

        private void CreateNewSlot(int index)
        {
            this.schematic_buttons_.Add(this.schematic_button_prefab_.AcquireInstance(false).GetComponent<WorkshopSchematicButton>());
            RectTransform obj = (RectTransform)this.schematic_buttons_[index].transform;
            obj.SetParent(this.schematic_parent_);
            // Linking runs after the slot is appended, because neighbours are found by list index.
            this.AddInternalNavigations( index );
        }

        private void DestroyLastSlot()
        {
            // Unlinking happens before the slot is destroyed, so no neighbour keeps a link to a
            // destroyed element.
            this.RemoveInternalNavigations( this.schematic_buttons_.Count - 1 );
            Destroy(this.schematic_buttons_[this.schematic_buttons_.Count - 1].gameObject);
            this.schematic_buttons_.RemoveAt(this.schematic_buttons_.Count - 1);
        }

        public void SelectSchematic(WorkshopSchematicButton schematic_button)
        {
            this.selected_schematic_ = schematic_button.pSchematic;
            this.AdjustTexts();
        }

        private void AdjustTexts()
        {
            bool purchaseable = true;

            // Three requirements are read by position: entry 0 fills the common cost text, entry 1
            // the rare cost text, and entry 2 only counts toward whether the schematic can be
            // bought.
            List<InventoryItemAssetIntPair> req_list = selected_schematic_.GetRequirements();
            
            // Costs are shown only while the schematic is below its max level.
            if (this.selected_schematic_.pItemLevel < this.selected_schematic_.pMaxItemLevel)
            {
                int count = InventoryComponent.sSingleton.GetItemCount(req_list[0].pPair1);
                // Example: holding 3 of a required 5 shows "3/5" in red and hides the purchase
                // button.
                bool purchaseable_current_item = count >= req_list[0].pPair2;
                purchaseable &= purchaseable_current_item;
                this.common_cost_.text = count.ToString() + "/" + req_list[0].pPair2.ToString();
                this.common_cost_.color = purchaseable_current_item ? Color.green : Color.red;

                count = InventoryComponent.sSingleton.GetItemCount(req_list[1].pPair1);
                purchaseable_current_item = count >= req_list[1].pPair2;
                purchaseable &= purchaseable_current_item;
                this.rare_cost_.text = count.ToString() + "/" + req_list[1].pPair2.ToString();
                this.rare_cost_.color = purchaseable_current_item ? Color.green : Color.red;

                count = InventoryComponent.sSingleton.GetItemCount(req_list[2].pPair1);
                purchaseable_current_item = count >= req_list[2].pPair2;
                purchaseable &= purchaseable_current_item;

                // The description names the level the purchase would reach, which is the current
                // level plus one.
                this.descroption_text_.text = this.selected_schematic_.pDisplayName + " : lvl " + (this.selected_schematic_.pItemLevel + 1).ToString() + Environment.NewLine + this.selected_schematic_.pDescription;
                this.purchase_button_.gameObject.SetActive( purchaseable );
            }
            else
            {
                // At max level the costs show NA in grey, the description shows the current level,
                // and the purchase button is hidden.
                this.common_cost_.text = "NA";
                this.common_cost_.color = Color.gray;
                this.rare_cost_.text = "NA";
                this.rare_cost_.color = Color.gray;

                this.descroption_text_.text = this.selected_schematic_.pDisplayName + " : lvl " + this.selected_schematic_.pItemLevel.ToString() + Environment.NewLine + this.selected_schematic_.pDescription;

                this.purchase_button_.gameObject.SetActive(false);
            }

            this.selected_image_.sprite = this.selected_schematic_.pCraftIcon;
        }

        public void Purchase(object sender, object parameter)
        {
            // Texts are refreshed only when PurchaseUpgradeItem returns true.
            if (ProfileDataComponent.sSingleton.PurchaseUpgradeItem(this.selected_schematic_))
            {
                this.AdjustTexts();
            }
        }

        #region IMenu
        public bool ActiveMenuUpdate()
        {
            // Cancel starts its cooldown and exits through the same path as the exit button,
            // returning false; otherwise the menu returns true.
            if (Priterix.InputHandling.InputFoundationComponent.sSingleton.pUIPackage.pCancelButton.pJustPressed)
            {
                Priterix.InputHandling.CooldownUtility.StartUICancelCooldown();
                this.ExitButton_EventHandler(null, null);
                return false;
            }
            return true;
        }

        public void MenuCameUnderFocus() { }
        public void MenuExitedFocus() { }
        #endregion
    }
}
