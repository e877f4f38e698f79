/*
 * Adapts a Unity Button to the IUIElementController interface used by menus. Highlighting swaps
 * the target graphic between the highlight colour and the colour captured in Awake. In joystick
 * mode it also disables the Button while highlighted and enables it again on dehighlight.
 * Selection fires on_selected_ with this controller as sender. It fires either when Selected is
 * called directly or from UIFocusUpdate, when accept is pressed outside the shared "UIAccept"
 * cooldown.
 */
using UnityEngine;
using UnityEngine.UI;
using Priterix.UI;
using Priterix.InputHandling;
using Valrarel.Events;
using System;

namespace Priterix {

    public class SimpleButtonUIController : MonoBehaviour, IUIElementController {
        [SerializeField]
        [ValrarelEvent(typeof(SimpleButtonUIController), "sender")]
        private ValrarelEvent on_selected_;
        [SerializeField]
        private Button button_;
        [SerializeField]
        private Color highlight_color_ = Color.white;
        [SerializeField]
        private UIElement ui_element_;
        /// <summary>
        /// Stored as a MonoBehaviour and cast to IMenu in Awake, so the assigned component must
        /// implement IMenu or the cast throws.
        /// </summary>
        [SerializeField]
        private MonoBehaviour menu_component_;

        private IMenu menu_;
        private Color normal_color_;
        private bool highlighted_;

        private void Awake() {
            menu_ = (IMenu)menu_component_;
            // Captured once, so Dehighlighted restores the colour the graphic had at Awake and
            // ignores any later change.
            if (button_ != null) normal_color_ = button_.targetGraphic.color;
        }

        /// <summary>
        /// Reset the slice mode to sliced so that the image scales okay.
        /// </summary>
        public void ResetSliceMode() {
            if (button_ != null) {
                // A direct cast, so it throws if the button's target graphic is not an Image.
                Image img = (Image)button_.targetGraphic;
                // Setting a different type first makes the following assignment to Sliced a real
                // change instead of a repeat of the current value.
                img.type = Image.Type.Simple;
                img.type = Image.Type.Sliced;
            }
        }

        public IMenu GetMenu() {
            return menu_;
        }

        public string GetName() {
            return gameObject.name;
        }

        public UIElement GetUIElement() {
            return ui_element_;
        }

        public void Highlighted() {
            highlighted_ = true;
            if (button_ != null) {
                button_.targetGraphic.color = highlight_color_;
                ResetSliceMode();

                if (InputFoundationComponent.sSingleton.pUIPackage.pJoystickMode) {
                    button_.enabled = false;
                }
            }
        }

        public void Dehighlighted() {
            highlighted_ = false;
            if (button_ != null) {
                button_.targetGraphic.color = normal_color_;

                if (InputFoundationComponent.sSingleton.pUIPackage.pJoystickMode) {
                    button_.enabled = true;
                }
            }
        }

        public bool IsEnabled() {
            return isActiveAndEnabled;
        }

        public void Selected() {
            on_selected_.InvokeEvent(this, this);
        }

        public void UIFocusUpdate() {
            if (InputFoundationComponent.sSingleton.pUIPackage.pAcceptButton.pJustPressed
                && !CooldownUtility.CoolingDown("UIAccept")) {
                // Starting the cooldown before selecting blocks further accepts until it expires,
                // so one press does not select repeatedly.
                CooldownUtility.StartUIAcceptCooldown();
                Selected();
            }
        }

        public bool IsHighlighted() {
            return highlighted_;
        }
    }
}
