/*
 * Shows lore text as a paged popup that pauses the game. Awake registers the instance that lore
 * objects fill through pLoreStrings and pHeaderString. HFSMCALL_Show pauses the game, shows the
 * canvas at page 0 and pushes itself onto the UI stack, and HFSMCALL_Hide undoes each step. While
 * focused, UIFocusUpdate turns cancel, accept and increase/decrease input into closing and paging.
 */
using UnityEngine;
using UnityEngine.UI;
using Priterix.GameManager;
using Priterix.InputHandling;
using Priterix.TimeScale;
using Priterix.UI;

namespace Priterix.Objects
{
    public class LoreFictionPopUp : MonoBehaviour, IMenu, IUIElementController
    {
        public static LoreFictionPopUp sSingleton { get; private set; }
        string[] lore_strings_;
        string header_string_;

        [SerializeField]
        private Text header_text;
        [SerializeField]
        private Text content_text;

        [SerializeField]
        private GameObject prev_page_arrow_;
        [SerializeField]
        private GameObject next_page_arrow_;

        [SerializeField]
        UIElement ui_elelmnt_;

        /// <summary>
        /// Set by LoreFictionInteractableComponent before the popup is shown; page navigation
        /// indexes into this array.
        /// </summary>
        public string[] pLoreStrings { get {return lore_strings_;} set{lore_strings_ = value;}}
        public string pHeaderString { get { return header_string_; } set { header_string_ = value; } }

        private Canvas canvas;

        private int active_string_index;

        private bool highlighted_;

        private void Awake()
        {
            // Only the last instance to wake is reachable through sSingleton.
            sSingleton = this;
            canvas = GetComponent<Canvas>();
        }

        public void HFSMCALL_Show()
        {
            GameManagerComponent.sSingleton.SetPauseState(true);
            canvas.enabled = true;
            // Each show starts from the first page, so lore_strings_ must already hold at least
            // one page.
            active_string_index = 0;
            RefreshActiveString();
            
            UIManager.sSingleton.PushUIElement(this, ui_elelmnt_, false);
            TimeScaleManagerComponent.sSingleton.PauseGame();
        }

        public void HFSMCALL_Hide()
        {
            GameManagerComponent.sSingleton.SetPauseState(false);
            UIManager.sSingleton.PopUIMenu(this);
            canvas.enabled = false;
            TimeScaleManagerComponent.sSingleton.UnpauseGame();
        }

        public void NextPageButton()
        {
            // Paging stops at the ends without wrapping, so a one-page text never moves.
            if(active_string_index < lore_strings_.Length - 1)
            {
                ++active_string_index;
                RefreshActiveString();
            }
        }

        public void PreviousPageButton()
        {
            if (active_string_index > 0)
            {
                --active_string_index;
                RefreshActiveString();
            }
        }

        private void RefreshActiveString()
        {
            // For a single page both flags are true, so the header shows and both arrows hide.
            bool firstpage    = (active_string_index == 0);
            bool lastpage   = (active_string_index == lore_strings_.Length-1);

            // The header is shown only on the first page, and each arrow hides at its own end of
            // the text.
            header_text.gameObject.SetActive(firstpage);
            prev_page_arrow_.SetActive(!firstpage);
            next_page_arrow_.SetActive(!lastpage);
                       
            content_text.text = lore_strings_[active_string_index];
            header_text.text = header_string_;
        }

        public void Exit()
        {
            // Closing goes through GameFlowInterface rather than calling HFSMCALL_Hide directly.
            GameFlowInterface.Scenes.HideLoreFictionPopup();
        }

        #region IMENU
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

        public string GetName()
        {
            return gameObject.name;
        }

        public UIElement GetUIElement()
        {
            return ui_elelmnt_;
        }

        public void Highlighted()
        {
            highlighted_ = true;
        }

        public void Dehighlighted()
        {
            highlighted_ = false;
        }

        public void Selected()
        {
        }

        public bool IsEnabled()
        {
            return isActiveAndEnabled;
        }

        public void UIFocusUpdate()
        {
            // Checks run in order and only the first match acts, so one input is handled per call.
            // Cancel closes without checking a cooldown but starts one; the other buttons act only
            // once their cooldown has expired.
            if (InputFoundationComponent.sSingleton.pUIPackage.pCancelButton.pJustPressed)
            {
                Priterix.InputHandling.CooldownUtility.StartUICancelCooldown();
                Exit();
            }
            else if (InputFoundationComponent.sSingleton.pUIPackage.pAcceptButton.pJustPressed
						&& !CooldownUtility.CoolingDown("UIAccept"))
            {
	            Priterix.InputHandling.CooldownUtility.StartUIAcceptCooldown();
	            NextPageButton();
            }
            else if (InputFoundationComponent.sSingleton.pUIPackage.pIncreaseButton.pJustPressed
						&& !CooldownUtility.CoolingDown("UIIncreaseDecrease"))
            {
	            // Increase goes back a page and decrease goes forward, and both share one
	            // cooldown.
	            Priterix.InputHandling.CooldownUtility.StartUIIncDecCooldown();
	            PreviousPageButton();
            }
            else if (InputFoundationComponent.sSingleton.pUIPackage.pDecreaseButton.pJustPressed
						&& !CooldownUtility.CoolingDown("UIIncreaseDecrease"))
            {
	            Priterix.InputHandling.CooldownUtility.StartUIIncDecCooldown();
	            NextPageButton();
            }
        }

        public IMenu GetMenu()
        {
            return this;
        }

        public bool IsHighlighted()
        {
            return highlighted_;
        }
        #endregion
    }
}
