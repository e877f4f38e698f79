/*
 * Runs the character-select screen. Opening stores a place and a hide callback, focuses and views
 * the last-selected character, plays the enter transition, and pushes a camera handle cloned from
 * the active one. Three tabs (upgrade, inventory, description) are switched by button handlers or
 * cycled with next/previous tab input in ActiveMenuUpdate; each shows one panel, hides the other
 * two, moves the highlight overlay and forces navigation focus. The selection lives in
 * pSelectedCharacterEnum, whose setter saves it to the profile and refreshes equipment. Hiding
 * runs the callback, pops the menu and plays the exit animation, whose end event disables the
 * canvas, pops the camera and, after Play, enters the level.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Priterix.CameraManager;
using Priterix.Castle;
using Priterix.GameManager;
using Priterix.InputHandling;
using Priterix.Inventory;
using Priterix.King;
using Priterix.Morta;
using Priterix.Player;
using Priterix.Workshop;
using UnityEngine.UI;
using RectTransform = UnityEngine.RectTransform;
using Priterix.Stat;

namespace Priterix.UI
{
    public class CharacterSelectMenu : MonoBehaviour, IMenu
    {
        [SerializeField]
        private Animator animator_;
        
        [SerializeField]
        private Sprite m_playSprite;

        /// <summary>
        /// Hashes are computed once, so the animator must have states named "Transition" and
        /// "Exiting".
        /// </summary>
        static readonly int sTransitionAnimation = Animator.StringToHash("Transition");
        static readonly int sExitingAnimation = Animator.StringToHash("Exiting");

        /// <summary>
        /// Assigned in Awake; buttons and equipable entries reach the menu only through this.
        /// </summary>
        public static CharacterSelectMenu sSingleton { get; private set; }

        public Sprite pPlaySprite { get { return m_playSprite; } }
        public Animator pAvatarAnimator { get { return avatar_animator_; } }
        public Text pNameText { get { return nameText; } }
        public Text pLevelText { get { return level_text_; } }
        public Text pDescriptionText { get { return descriptionText; } }
        public Canvas pCanvas { get { return canvas_; } }

        [SerializeField]
        private Animator avatar_animator_;

        [SerializeField]
        private Text nameText,level_text_, descriptionText;

        [SerializeField]
        private Canvas canvas_;


        [SerializeField]
        private ButtonUIController    inventory_tab_button_,
                                      upgrade_tab_button_,
                                      description_tab_button_,
                                      play_button_;

        [SerializeField]
        private Image selected_tab_button_overlay_;

        [SerializeField]
        private RectTransform controller_tab_switcher_indicator_;

        [SerializeField]
        CharacterSelectButton closest_to_tabs_character_;

        /// <summary>
        /// Stored on each show and used only when the close animation ends to send the player to
        /// that place.
        /// </summary>
        MortaPlacesEnum selected_place_;
        /// <summary>
        /// Recomputed on each show; decides whether the inventory tab focuses its first item or
        /// falls back to a character button.
        /// </summary>
        bool has_item_;

        public PlayerCharacterEnum pSelectedCharacterEnum
        {
            get { return selected_character_enum_; }
            // Every assignment, even of the same value, writes the profile's last selected
            // character and refreshes both slots. The upgrade tab is rebuilt only while it is
            // active.
            set {
                selected_character_enum_ = value;
                ProfileDataComponent.sSingleton.pLastSelectedChar = value;
                RefreshEquipments();
                if( upgrade_tab_manager_.isActiveAndEnabled )
                    upgrade_tab_manager_.ShowMenu( selected_character_enum_ );
            }
        }

        PlayerCharacterEnum selected_character_enum_;

        [SerializeField]
        private List<CharacterSelectButton> buttons_;

        private void Awake()
        {
            sSingleton = this;
            // Array order sets the tab cycling order: 0 upgrade, 1 inventory, 2 description.
            // tab_switcher_index_ starts at 0, the upgrade tab.
            tab_switchers_ = new ButtonUIController[3];
            tab_switchers_[0] = upgrade_tab_button_;
            tab_switchers_[1] = inventory_tab_button_;
            tab_switchers_[2] = description_tab_button_;
        }

        System.Action on_hiding_;

        [SerializeField]
        private Priterix.CameraManager.CameraHandle camera_handle_;
        [SerializeField]
        private PlayableCharacterUpgradeMenu upgrade_tab_manager_;
        [SerializeField]
        private CharacterSelectInventoryTab inventory_tab_manager_;
        [SerializeField]
        private GameObject description_tab_parent_;

        public void HFSMCALL_ShowCharacterSelectMenu(MortaPlacesEnum place, System.Action on_hiding)
        {
            selected_place_ = place;

            gameObject.GetComponent<Canvas>().enabled = true;

            on_hiding_ = on_hiding;

            // True when the inventory holds at least one schematic with item level above zero.
            has_item_ = InventoryComponent.sSingleton.GetItemOfType<SchematicInventoryItemAsset>(i => i.pItemLevel > 0) != null;

            // The loop does not stop at a match. If no button matches the saved character, nothing
            // is focused or viewed; if two match, both are pushed and the last one viewed wins.
            for (int i = 0; i < buttons_.Count; i++)
            {
                if (buttons_[i].pPlayerCharacterEnum == ProfileDataComponent.sSingleton.pLastSelectedChar)
                {
                    UIManager.sSingleton.PushUIElement(this, buttons_[i].GetUIElement(),true);
                    // ViewCharacter assigns pSelectedCharacterEnum, which writes the same value
                    // back to the profile and refreshes equipment.
                    buttons_[i].ViewCharacter(this, null);
                }
            }

            // The joystick tab indicator is checked only when the menu opens.
            controller_tab_switcher_indicator_.gameObject.SetActive(
                InputFoundationComponent.sSingleton.pUIPackage.pJoystickMode);

            animator_.Play(sTransitionAnimation);

            // Takes over the view from whatever camera handle is active;
            // CloseAnimation_EndEventHandler pops it with a transition.
            camera_handle_.CloneFromHandle(CameraManagerComponent.sSingleton.pHandleStack.pActiveHandle);
            camera_handle_.Push();
        }

        //Call when character changes or even inventory changes
        public void RefreshEquipments()
        {
            // Reads the profile entry for the current selection, so it must run after
            // selected_character_enum_ is set, as the setter does. Only slots 0 and 1 are filled.
            CharacterEquipementData equipment_data = ProfileDataComponent.sSingleton.GetCharacterEquipment(pSelectedCharacterEnum);

            CharacterEquipmentSlotsManager.sSingleton.pSlots[0].ShowSchematic(equipment_data.ItemSlot1);
            CharacterEquipmentSlotsManager.sSingleton.pSlots[1].ShowSchematic(equipment_data.ItemSlot2);
        }

        public void HFSMCALL_HideCharacterSelectMenu()
        {   
            // The callback may be null and runs before the menu leaves the UI stack.
            if (on_hiding_ != null)
                on_hiding_();

            UIManager.sSingleton.PopUIMenu(this);
            StartHidingTransition();
        }

        public void ExitButtonClicked()
        {
            // Cleared so the close animation's end does not start a level.
            going_to_level_ = false;
            GameFlowInterface.Scenes.Home.HideCharacterSelectMenu();
        }

        public void InventoryTab_ButtonPushed(object sender,object parameter)
        {
            upgrade_tab_manager_.HideMenu();
            inventory_tab_manager_.Show();
            description_tab_parent_.SetActive(false);
            // Focuses the first inventory item only when has_item_ says one exists; otherwise it
            // uses the character button nearest the tabs.
            UIElement _element = has_item_ ? inventory_tab_manager_.pFirstItem.GetUIElement() : closest_to_tabs_character_.GetUIElement();
            UIManager.sSingleton.ForceNavigationInMenu(this, _element);
            selected_tab_button_overlay_.rectTransform.anchoredPosition = ((RectTransform)inventory_tab_button_.transform).anchoredPosition;
            // Each tab handler refreshes the level text for the current selection.
            pLevelText.text = "lvl " + StatStaticDataContainer.sSingleton.GetPlayerStat(pSelectedCharacterEnum, StatEnum.Level).GetValue();
            
        }

        public void UpgradeTab_ButtonPushed(object sender,object parameter)
        {
            upgrade_tab_manager_.ShowMenu(selected_character_enum_);
            inventory_tab_manager_.Hide();
            description_tab_parent_.SetActive(false);
            UIManager.sSingleton.ForceNavigationInMenu(this, closest_to_tabs_character_.GetUIElement());
            selected_tab_button_overlay_.rectTransform.anchoredPosition = ((RectTransform)upgrade_tab_button_.transform).anchoredPosition;
            pLevelText.text = "lvl " + StatStaticDataContainer.sSingleton.GetPlayerStat(pSelectedCharacterEnum, StatEnum.Level).GetValue();
            
        }

        public void DescriptionTab_ButtonPushed(object sender,object parameter)
        {
            upgrade_tab_manager_.HideMenu();
            inventory_tab_manager_.Hide();
            description_tab_parent_.SetActive(true);
            UIManager.sSingleton.ForceNavigationInMenu(this, closest_to_tabs_character_.GetUIElement());
            selected_tab_button_overlay_.rectTransform.anchoredPosition = ((RectTransform)description_tab_button_.transform).anchoredPosition;
            pLevelText.text = "lvl " + StatStaticDataContainer.sSingleton.GetPlayerStat(pSelectedCharacterEnum, StatEnum.Level).GetValue();
            
        }

        public void PlayButtonPushed(object sender,object parameter)
        {
            // Set to true only when in home; elsewhere Play just closes the menu.
            going_to_level_ = GameManagerComponent.sSingleton.pIsInHome;
            GameFlowInterface.Scenes.Home.HideCharacterSelectMenu();

            //Auto confirm upgrade candidates when ready to go into battle again.
            if (upgrade_tab_manager_.pSpendCandidate > 0)
            {
                upgrade_tab_manager_.ConfirmedButtonClicked(this, null);
            }
        }

        public void HighlightPlayButton()
        {
            // Called by a character button when its already-selected character is chosen again.
            UIManager.sSingleton.ForceNavigationInMenu(this,play_button_.GetUIElement());
        }

        public void DeselectButtons() {

            for (int i = 0; i < buttons_.Count; i++)
            {
                buttons_[i].Deselect();
            }
        }

        //Called after transition in the animator
        void CloseAnimation_EndEventHandler()
        {
            // Disables the canvas, pops the camera with the cargo's transition prefab, and hides
            // the avatar and tooltip. It then enters the level only when Play set going_to_level_.
            gameObject.GetComponent<Canvas>().enabled = false;
            camera_handle_.PopAndTransition(CargoComponent.sSingleton.pTransitionCameraPrefab);
            avatar_animator_.gameObject.SetActive(false);
            TooltipComponent.sSingleton.Hide();

            if(going_to_level_)
                GameFlowInterface.Scenes.Home.GoToMorta(pSelectedCharacterEnum,selected_place_);
        }


        void StartHidingTransition()
        {
            // Clears button selection before the exit animation starts.
            DeselectButtons();
            animator_.Play(sExitingAnimation);
        }

        public void MenuCameUnderFocus()
        {
            
        }

        public void MenuExitedFocus()
        {
            
        }

        public bool ActiveMenuUpdate()
        {
            // Returns false once an input has been handled and true when none was; cancel behaves
            // like the exit button.
            if( InputFoundationComponent.sSingleton.pUIPackage.pCancelButton.pJustPressed )
            {
                CooldownUtility.StartUICancelCooldown();
                ExitButtonClicked();
                return false;
            }


            // Ignored while the "UITabSwitch" cooldown runs; the tab-switch cooldown starts before
            // switching.
            if( InputFoundationComponent.sSingleton.pUIPackage.pNextTabButton.pJustPressed && !CooldownUtility.CoolingDown("UITabSwitch") )
            {
                CooldownUtility.StartUITabSwitchCooldown();

                tab_switchers_[tab_switcher_index_].Dehighlighted();
                // Wraps forward: from index 2, (2 + 1) % 3 gives 0, back to upgrade.
                tab_switcher_index_ = ( tab_switcher_index_ + 1 ) % tab_switchers_.Length;
                tab_switchers_[tab_switcher_index_].Selected();

                return false;
            }


            if( InputFoundationComponent.sSingleton.pUIPackage.pPrevTabButton.pJustPressed && !CooldownUtility.CoolingDown("UITabSwitch") )
            {
                CooldownUtility.StartUITabSwitchCooldown();

                tab_switchers_[tab_switcher_index_].Dehighlighted();
                // Wraps backward with a literal 3 matching the array length: 0 becomes -1, then 2.
                tab_switcher_index_--;
                if( tab_switcher_index_ < 0 )
                    tab_switcher_index_ += 3;
                tab_switchers_[tab_switcher_index_].Selected();

                return false;
            }

            return true;
        }

        /// <summary>
        /// Read when the close animation ends; true only after Play in home.
        /// </summary>
        bool going_to_level_ = false;

        ButtonUIController[] tab_switchers_;
        /// <summary>
        /// Starts at 0 and is never reset, so the position carries across openings.
        /// </summary>
        int tab_switcher_index_ = 0;
    }
}
