/*
 * Runs the pause menu: it shows and hides its canvas, lists the current objectives, and passes
 * button events on to the game-flow layer. ShowPauseMenu pushes this menu onto the UI manager with
 * the resume button focused, and HidePauseMenu pops it. The button handlers close the menu through
 * GameFlowInterface.Scenes.HidePauseMenu rather than hiding the canvas themselves. While the menu
 * has focus, ActiveMenuUpdate closes it when pause or cancel is pressed, unless the "UICancel"
 * cooldown is still running. Pause music and SFX events fire only outside home and the tutorial.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Priterix;
using Priterix.GameManager;
using Priterix.InputHandling;
using Priterix.Morta;
using Priterix.Narrative;
using Priterix.Sound;

namespace Priterix.UI
{
	public class PauseMenuComponent : MonoBehaviour, IMenu
	{
		// ********************************************
		// fields
		//

		[SerializeField]
		private UIElement resume_button_;
		[SerializeField]
		private Text objective_text_;
		[SerializeField]
		private Button return_home_button_;

		private Canvas canvas_;
		bool just_entered_;

		// ********************************************
		// properties
		//

		public static PauseMenuComponent sSingleton { get; private set; }

		/// <summary>
		/// Set to true in Awake; this class never reads it.
		/// </summary>
		public bool pIsPauseAllowed { get; set; }

		// ********************************************
		// unity functions
		//

		void Awake()
		{
			sSingleton = this;

			canvas_ = gameObject.GetComponent<Canvas>();
			
			pIsPauseAllowed = true;
		}

		// ********************************************
		// public methods
		//

		public void ShowPauseMenu()
		{
			just_entered_ = true;

			// Puts one objective on each line; an empty objective list gives an empty string,
			// which selects the fallback text below.
			var objective_text = string.Join(Environment.NewLine, NarrationManagerComponent.sSingleton.GetObjectives().ToArray());

			objective_text_.text = (string.IsNullOrEmpty(objective_text) ? "You have no active quest" : objective_text);

			// HidePauseMenu repeats this same home/tutorial test, so the exit-pause SFX event
			// fires only where this enter event fired.
			if (GameManagerComponent.sSingleton.pIsInHome || GameManagerComponent.sSingleton.pActiveFloorData.pPlace == MortaPlacesEnum.Tutorial)
			{
				return_home_button_.gameObject.SetActive(false);
				// no Pause SFX in hometown
			}
			else
			{
				return_home_button_.gameObject.SetActive(true);
				SFXManagerComponent.sSingleton.FMODEvent_OnEnterPauseMusicAndSFX();
			}

			canvas_.enabled = true;

			// Focus on first button
			UIManager.sSingleton.PushUIElement(this, resume_button_, true);
		}


		public void HidePauseMenu()
		{
			// Restore focus to background menu
			UIManager.sSingleton.PopUIMenu(this);

			canvas_.enabled = false;

			if (!(GameManagerComponent.sSingleton.pIsInHome || GameManagerComponent.sSingleton.pActiveFloorData.pPlace == MortaPlacesEnum.Tutorial))
				SFXManagerComponent.sSingleton.FMODEvent_OnExitPauseMusicAndSFX();
		}

		// ********************************************
		// UI Events
		//

		public void ExitToDesktop_EventHandler(object sender, object parameter)
		{
			GameFlowInterface.Scenes.HidePauseMenu();
			// The pause menu is hidden first, so its pop and exit-SFX steps run before the
			// application quits.
			Application.Quit();
		}

		public void GoHome_EventHandler(object sender, object parameter)
		{
			GameFlowInterface.Scenes.HidePauseMenu();

			GameFlowInterface.Scenes.GoToHome();
		}

		public void Resume_EventHandler(object sender, object parameter)
		{
			Resume();
		}

		public void Tutorial_EventHandler(object sender, object parameter)
		{
			GameFlowInterface.Scenes.ShowTutorialMenu(true);
		}

		static void Resume()
		{
			GameFlowInterface.Scenes.HidePauseMenu();
		}

		public void ResetSave_EventHandler(object sender, object parameter)
		{
			GameFlowInterface.Scenes.HidePauseMenu();

			GameManagerComponent.sSingleton.ClearSaveDataGame(false, SaveClearMode.Delete);
		}

		#region IMenu implementation

		public void MenuCameUnderFocus()
		{
		}

		public void MenuExitedFocus()
		{
		}

		public bool ActiveMenuUpdate()
		{
			const string kUICancelCooldownName = "UICancel";

			var pause_button = InputFoundationComponent.sSingleton.pUIPackage.pPauseButton;
			var cancel_button = InputFoundationComponent.sSingleton.pUIPackage.pCancelButton;

			var start = pause_button.pJustPressed;
			var cancel = cancel_button.pJustPressed;

			if (start || cancel)
			{
				// A press that comes while the cooldown runs is ignored and the menu stays open.
				// The check reads only the "UICancel" cooldown, but a pause press starts the pause
				// cooldown and a cancel press starts the cancel cooldown.
				if (!CooldownUtility.CoolingDown(kUICancelCooldownName))
				{
					if (start)
					{
						CooldownUtility.StartUIPauseCooldown();
					}
					else
					{
						CooldownUtility.StartUICancelCooldown();
					}
					Resume();

					// Returns false when this call closed the menu and true when the menu stays
					// open.
					return false;
				}
			}

			return true;
		}

		#endregion
	}
}
