/*
 * A tutorial popup that pauses the game. ShowMenu pauses time, switches to pause audio outside the
 * home scene, enables the canvas and pushes itself onto the UI manager with the resume button as
 * its element. While it has focus, any key press calls HideMenu, which undoes those steps in
 * reverse order. The class is both the menu and the controller of its single UI element.
 */
using UnityEngine;
using Priterix.UI;

namespace Priterix.King
{

    public class SchematicTutorialWindowComponent : MonoBehaviour, IMenu, IUIElementController
    {
        public static SchematicTutorialWindowComponent sSingleton { get; private set; }

        [SerializeField] Canvas canvas_;
        [SerializeField] UIElement resume_button_;
        bool is_active_ = false;

        /// <summary>
        /// The popup starts hidden, and the button gets this component as its controller before any
        /// ShowMenu call.
        /// </summary>
        void Awake()
        {
            sSingleton = this;
            gameObject.SetActive(false);
            resume_button_.InitializeUIElement(this);
        }

        /// <summary>
        /// Must be paired with HideMenu, since the pause and pause-audio calls made here are only
        /// undone there.
        /// </summary>
        public void ShowMenu()
        {
            Priterix.TimeScale.TimeScaleManagerComponent.sSingleton.PauseGame();

            is_active_ = true;
            gameObject.SetActive(true);

            if (!GameManager.GameManagerComponent.sSingleton.pIsInHome)
            {
                Sound.SFXManagerComponent.sSingleton.FMODEvent_OnEnterPauseMusicAndSFX();
            }

            canvas_.enabled = true;
            UI.UIManager.sSingleton.PushUIElement(this, resume_button_, true);
        }

        /// <summary>
        /// Undoes ShowMenu in reverse: the menu is popped first and time is unpaused last.
        /// </summary>
        public void HideMenu()
        {
            is_active_ = false;

            UI.UIManager.sSingleton.PopUIMenu(this);

            canvas_.enabled = false;

            if (!GameManager.GameManagerComponent.sSingleton.pIsInHome)
            {
                Sound.SFXManagerComponent.sSingleton.FMODEvent_OnExitPauseMusicAndSFX();
            }

            TimeScale.TimeScaleManagerComponent.sSingleton.UnpauseGame();
        }


        public void MenuCameUnderFocus()
        {
        }

        public void MenuExitedFocus()
        {
        }

        public bool ActiveMenuUpdate()
        {
            return true;
        }

        #region UIElementController
        public string GetName()
        {
            return "PressAnyKey";
        }

        public UIElement GetUIElement()
        {
            return resume_button_;
        }

        public void Highlighted()
        {
        }

        public void Dehighlighted()
        {
        }

        public void Selected()
        {
        }

        public bool IsEnabled()
        {
            return isActiveAndEnabled;
        }

        /// <summary>
        /// Called while the element has focus; any key, not only a confirm button, closes the
        /// popup.
        /// </summary>
        public void UIFocusUpdate()
        {
            if (Input.anyKeyDown)
                HideMenu();
        }
        #endregion

        public IMenu GetMenu()
        {
            return this;
        }

        /// <summary>
        /// Reports whether the popup is open, because the highlight callbacks above do nothing.
        /// </summary>
        public bool IsHighlighted()
        {
            return is_active_;
        }
    }
}
