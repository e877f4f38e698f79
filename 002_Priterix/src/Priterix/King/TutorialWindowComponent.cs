/*
 * A paged tutorial window that pauses the game while it is shown. ShowMenu pushes the pause
 * handle, enables the canvas, registers itself with the UI manager with the resume button as its
 * focus element, and shows page 0. While it has UI focus, any key press moves to the next page. On
 * the last page, control goes to the game flow: the pause menu is shown if the window was opened
 * from there, otherwise the tutorial menu is hidden. HideMenu undoes ShowMenu's steps in roughly
 * reverse order.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Priterix.King
{
    public class TutorialWindowComponent : MonoBehaviour, UI.IMenu, UI.IUIElementController
    {
        [SerializeField] private Canvas canvas_;
        [SerializeField] Image image_;
        [SerializeField] Priterix.UI.UIElement resume_button_;

        int state_ = 0;
        bool from_pause_menu_ = false;
        bool is_active_ = false;
        bool highlighted_;

        /// <summary>
        /// Set in Awake to the instance that woke most recently; other code reaches the window
        /// through this property.
        /// </summary>
        public static TutorialWindowComponent sSingleton { get; private set; }

        private void Awake() => sSingleton = this;

        public void ShowMenu(bool from_pause_menu)
        {
            TimeScale.TimeScaleManagerComponent.sSingleton.PauseGame();
            is_active_ = true;
            from_pause_menu_ = from_pause_menu;
            // The pause-music sound event fires only outside home, and HideMenu fires the matching
            // exit event under the same check.
            if (!Priterix.GameManager.GameManagerComponent.sSingleton.pIsInHome)
            {
                Sound.SFXManagerComponent.sSingleton.FMODEvent_OnEnterPauseMusicAndSFX();
            }
            canvas_.enabled = true;
            UI.UIManager.sSingleton.PushUIElement(this, resume_button_, true);
            SetState(0);
        }

        public void HideMenu()
        {
            is_active_ = false;
            UI.UIManager.sSingleton.PopUIMenu(this);
            canvas_.enabled = false;
            if (!Priterix.GameManager.GameManagerComponent.sSingleton.pIsInHome)
            {
                Sound.SFXManagerComponent.sSingleton.FMODEvent_OnExitPauseMusicAndSFX();
            }
            TimeScale.TimeScaleManagerComponent.sSingleton.UnpauseGame();
        }

        void SetState(int state)
        {
            state_ = state;
            image_.sprite = Castle.CargoComponent.sSingleton.GetTutorialPage(true, state);
        }

        void NextState()
        {
            // The last page's index is count minus 1. For example, with 4 pages, a key press on
            // page 3 leaves the window instead of advancing.
            if(state_ == Castle.CargoComponent.sSingleton.pTutorialPageCount-1)
            {
                if (from_pause_menu_)
                {
                    GameManager.GameFlowInterface.Scenes.ShowPauseMenu();
                }
                else
                {
                    GameManager.GameFlowInterface.Scenes.HideTutorialMenu();
                }
            }
            else
            {
                SetState(state_ + 1);
            }
        }

        #region IMenu
        public void MenuCameUnderFocus() { }
        public void MenuExitedFocus() { }
        public bool ActiveMenuUpdate() => true;
        #endregion

        #region IUIElementController
        public string GetName() => "PressAnyKey";
        public Priterix.UI.UIElement GetUIElement() => resume_button_;
        public void Highlighted() => highlighted_ = true;
        public void Dehighlighted() => highlighted_ = false;
        public void Selected() { }

        public bool IsEnabled() => isActiveAndEnabled;
        public void UIFocusUpdate() 
        {
            // Any key at all turns the page, not only a confirm key.
            if(Input.anyKeyDown)
            {
                NextState();
            }
        }

        public UI.IMenu GetMenu() => this;

        public bool IsHighlighted() => highlighted_;
        #endregion
    }
}
