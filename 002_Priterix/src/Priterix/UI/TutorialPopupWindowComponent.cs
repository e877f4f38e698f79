/*
 * A popup that shows a line of text and an optional image. It registers with the UI manager as a
 * menu whose focus element is the resume button. ShowMenu activates the animator's object, enables
 * the canvas and fills in the content before pushing itself. HideMenu reverses these steps only
 * when the canvas is enabled, so repeated hides do nothing more. Showing leaves the time scale and
 * sounds alone, while hiding outside home fires the exit-pause sound event.
 */
using UnityEngine;

namespace Priterix.UI
{
    public class TutorialPopupWindowComponent : MonoBehaviour, IMenu, IUIElementController
    {
        [SerializeField] private Canvas canvas_;
        [SerializeField] private UnityEngine.UI.Image image_;
        [SerializeField] private UnityEngine.UI.Text text_;
        [SerializeField] Animator animator_;
        [SerializeField] UIElement resume_button_;

        bool highlighted_;

        public static TutorialPopupWindowComponent sSingleton { get; private set; }

        private void Awake() => sSingleton = this;

        public void ShowMenu(string text, Sprite image, bool call_native_size = false)
        {
            animator_.gameObject.SetActive(true);
            canvas_.enabled = true;
            text_.text = text;
            // A null sprite hides the image and keeps the previous sprite, and native sizing
            // applies only when a sprite is given.
            image_.enabled = image != null;
            if (image != null)
            {
                image_.sprite = image;

                if (call_native_size)
                    image_.SetNativeSize();
            }

            UIManager.sSingleton.PushUIElement(this, GetUIElement(), true);
        }

        public void HideMenu()
        {
            if (canvas_.enabled)
            {
                canvas_.enabled = false;
                UIManager.sSingleton.PopUIMenu(this);
                if (!Priterix.GameManager.GameManagerComponent.sSingleton.pIsInHome)
                {
                    Sound.SFXManagerComponent.sSingleton.FMODEvent_OnExitPauseMusicAndSFX();
                }
                animator_.gameObject.SetActive(false);
            }
        }

        #region IMenu
        public void MenuCameUnderFocus() { }
        public void MenuExitedFocus() { }
        public bool ActiveMenuUpdate() => true;
        #endregion 

        #region IUIElementController
        public string GetName() => "Tutorial popup";

        public UIElement GetUIElement() => resume_button_;
        public void Highlighted() => highlighted_ = true;
        public void Dehighlighted() => highlighted_ = false;
        public void Selected() { }

        public bool IsEnabled() => isActiveAndEnabled;
        /// <summary>
        /// This handles no input, so nothing in this class closes the popup.
        /// </summary>
        public void UIFocusUpdate() { }

        public IMenu GetMenu() => this;

        public bool IsHighlighted() => highlighted_;
        #endregion
    }
}
