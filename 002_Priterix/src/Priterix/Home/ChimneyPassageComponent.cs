/*
 * Acts as a clickable passage between the house and the den, working both as a world-space
 * clickable area and as a navigable UI element. When enabled, it joins the navigation set and menu
 * of the side it leads away from. It hides its clickable area while the manor already shows its
 * target ward, and registers with the world-space canvas and the UIManager; disabling undoes those
 * registrations. A mouse click, the accept button while focused, or a UI selection all end in
 * Selected, which moves the manor to the target ward only when this component is enabled and its
 * menu is the active one.
 */
using UnityEngine;
using Priterix.UI;
using Priterix.InputHandling;
using UnityEngine.UI;
using Priterix.Utilities;
using Priterix.CameraManager;
using Priterix.Narrative;
using Valrarel.Utilities;

namespace Priterix.Home {
    public class ChimneyPassageComponent : MonoBehaviour, IUIElementController, IWorldSpaceClickableAreaUIController {

        private BoxCollider2D box_collider_ = null;

        /// <summary>
        /// Ward this passage leads to; Den puts the element in the house menu, and any other value
        /// puts it in the den menu.
        /// </summary>
        [SerializeField] private ManorPartEnum target_;
        [SerializeField] private UIElement ui_element_ = null;
        [SerializeField] private Image clickable_area_ = null;
        [SerializeField] private Transform clickable_area_ref_ = null;

        /// <summary>
        /// Set and cleared by the UI element callbacks and reported back to the world-space canvas
        /// through IsHighlighted.
        /// </summary>
        private bool highlighted_ = false;

        private void Awake(){
            box_collider_ = GetComponent<BoxCollider2D>();
            ui_element_.InitializeUIElement(this);
        }

        private void OnEnable(){
            AddToMenuHandling();

            // Make that clickable area disappear if it's target_section and set the rest to appear as the given screen would indicate
            if(ManorComponent.sSingleton != null){
                // Applies the current ward at once so the area's visibility is right before it is
                // registered; with no manor yet, House is assumed, which hides the area only for a
                // passage whose target is House.
                OnManorStateChanged_EventHandler(null, ManorComponent.sSingleton.pActiveWard);
            }
            else{
                OnManorStateChanged_EventHandler(null, ManorPartEnum.House);
            }

            UIUtility.WorldSpace.AddClickableArea(this, clickable_area_.gameObject);
            UIManager.sSingleton.PushUIElement(GetMenu(), ui_element_, InputFoundationComponent.sSingleton.pUIPackage.pJoystickMode);
        }

        private void OnDisable(){
            RemoveFromMenuHandling();
            WorldSpaceCanvas.sSingleton.RemoveItem(this);
            UIManager.sSingleton.PopUIElement(ui_element_);
        }

        /// <summary>
        /// Must pick the same manager as RemoveFromMenuHandling and GetMenu, so the element
        /// navigates within the menu that Selected checks against.
        /// </summary>
        private void AddToMenuHandling() {
            if (target_ == ManorPartEnum.Den) {
                HomeLoiteringManager.AddSlaveUIElement(ui_element_);
            } else {
                DenLoiteringManager.AddSlaveUIElement(ui_element_);
            }
        }

        private void RemoveFromMenuHandling() {
            if (target_ == ManorPartEnum.Den) {
                HomeLoiteringManager.RemoveSlaveUIElement(ui_element_);
            } else {
                DenLoiteringManager.RemoveSlaveUIElement(ui_element_);
            }
        }


    #region Event_Handlers

        public void OnManorStateChanged_EventHandler(object sender, object parameter){
            // parameter must be a boxed ManorPartEnum; the area shows only when the ward differs
            // from the target, e.g. an active Den with target Den hides it.
            clickable_area_.gameObject.SetActive((ManorPartEnum)parameter != target_);
        }

        public void BecameBusy_EventHandler(object sender, object parameter){}

    #endregion

    #region IUIElementController_Implementation

        public bool DestroyUIWhenNotActive(){
            return false;
        }

        public string GetName(){
            return gameObject.name;
        }

        public void Highlighted(){
            highlighted_ = true;
        }

        public void Dehighlighted(){
            highlighted_ = false;
        }

        public void Selected(){
            // Ignores selections while disabled or while another menu has focus, so a click
            // reaching this passage then does nothing.
            if(isActiveAndEnabled && UIManager.sSingleton.pActiveMenu == GetMenu()){
                if(target_ == ManorPartEnum.Den){
                    ManorComponent.sSingleton.GoToDen();
                }
                else{
                    ManorComponent.sSingleton.GoToHouse();
                }
            }
        }

        public bool IsEnabled(){
            return isActiveAndEnabled;
        }

        public UIElement GetUIElement(){
            return ui_element_;
        }

        public void UIFocusUpdate(){
            bool is_conformation_pressed = InputFoundationComponent.sSingleton.pUIPackage.pAcceptButton.pJustPressed;
            // The shared UIAccept cooldown makes later presses inside its window do nothing, so
            // one press does not trigger several selections.
            if(is_conformation_pressed && !CooldownUtility.CoolingDown("UIAccept")){
                CooldownUtility.StartUIAcceptCooldown();
                Selected();
            }
        }

    #endregion

    #region IWorldSpaceUIController_Implementation

        public bool IsHighlighted(){
            return highlighted_;
        }

        public Vector3 GetWorldSpacePosition(){
            return clickable_area_ref_.position;
        }

        public bool IsActive(){
            // Also requires the box collider to be enabled, so disabling the collider takes the
            // area out of play without disabling the component.
            return gameObject != null && isActiveAndEnabled && box_collider_.enabled;
        }

    #endregion

    #region IWorldSpaceClickableAreaUIController_Implementation

        public void Click(){
            Selected();
        }

        public IUIElementController GetUIElementController(){
            return this;
        }

        public Vector2 GetSize(){
            return RectExtensions.FromCenterSize((Vector2)transform.position + box_collider_.offset, box_collider_.size).size;
        }

    #endregion

        public IMenu GetMenu(){
            if (target_ == ManorPartEnum.Den) {
                return HomeLoiteringManager.sSingleton;
            }
            return DenLoiteringManager.sSingleton;
        }
    }
}
