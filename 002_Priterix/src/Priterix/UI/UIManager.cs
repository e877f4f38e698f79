/*
 * Central UI navigation: it keeps a stack of (menu, highlighted element) pairs whose last entry is
 * the active menu and its focused element. Each Update reads the direction input, disables graphic
 * raycasters in joystick mode, matches the canvas scalers to the camera, and purges the navigation
 * cooldown when no direction is held and the increase/decrease cooldown when neither button is
 * held. If the manager is enabled and the top menu's ActiveMenuUpdate returns true, it then either
 * moves focus to a neighbour or lets the focused controller handle input. Menus push and pop
 * entries to change focus.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Priterix.InputHandling;
using Priterix.CameraManager;

namespace Priterix.UI
{
	public class UIManager : MonoBehaviour
	{
		private static UIManager sPrivateSingleton;

		[SerializeField]
		private UnityEngine.UI.GraphicRaycaster[] graphic_raycasters_;
		[SerializeField]
		private UnityEngine.UI.CanvasScaler[] canvas_scalers_;

		[SerializeField]
		private Valrarel.Handle.PrefabHandle ui_element_prefab_;

		[SerializeField]
		private float max_navigation_angle_;
		private Vector2 navigation_vector_;

		[SerializeField]
		private float navigation_cooldown_breaker_time_;
		[SerializeField]
		private float increase_decrease_cooldown_breaker_time_;
		[SerializeField]
		private float button_cooldown_breaker_time_;

		/// <summary>
		/// Used as a stack; the properties that read the top index Count - 1 and throw
		/// ArgumentOutOfRangeException when it is empty, so callers need at least one entry.
		/// </summary>
		private List<Valrarel.Pair<IMenu,UIElement>> ui_elements_;
		public bool pEnabled
		{
			get; set;
		}

		/// <summary>
		/// During play, returns the instance set in Awake; outside play mode, where Awake has not
		/// run, it searches the scene so editor-time code can still read settings such as the
		/// maximum navigation angle.
		/// </summary>
		public static UIManager sSingleton
		{
			get
			{
				UIManager manager = null;

				if (Application.isPlaying)
				{
					manager = UIManager.sPrivateSingleton;
				}
				else
				{
					manager = UnityEngine.Object.FindObjectOfType<UIManager>();
				}
				return manager;
			}
		}

		public float pMaxNavigationAngle
		{
			get
			{
				return max_navigation_angle_;
			}
		}

		public Vector2 pNavigationVector
		{
			get
			{
				return navigation_vector_;
			}
		}

		public UIElement pHighlightedElement
		{
			get
			{
				return ui_elements_[ui_elements_.Count -1].pPair2;
			}
		}

		public IUIElementController pHighlightedController
		{
			get
			{
				return ui_elements_[ui_elements_.Count - 1].pPair2.pController;
			}
		}

		public IMenu pActiveMenu
		{
			get
			{
				return ui_elements_[ui_elements_.Count - 1].pPair1;
			}
		}

		void Awake()
		{
			this.pEnabled = true;
			UIManager.sPrivateSingleton = this;

			ui_elements_ = new List<Valrarel.Pair<IMenu, UIElement>>();
		}

		/// <summary>
		/// Scans from the top, so the most recent entry for the menu wins; returns null when the
		/// menu has none.
		/// </summary>
		public UIElement GetHighlightedElementForMenu(IMenu menu)
		{
			for (int i = ui_elements_.Count - 1; i >= 0; --i)
			{
				if (ui_elements_[i].pPair1 == menu)
				{
					return ui_elements_[i].pPair2;
				}
			}
			return null;
		}

		/// <summary>
		/// With highlight_now, the element just pushed is highlighted through its controller.
		/// </summary>
		public void PushUIElement(IMenu menu, UIElement element, bool highlight_now)
		{
			ui_elements_.Add(new Valrarel.Pair<IMenu, UIElement>(menu, element));
			if (highlight_now)
			{
				pHighlightedController.Highlighted();
			}
		}

		/// <summary>
		/// Only the top entry can be popped, and its element is dehighlighted first; any other
		/// element is left in place and a warning is logged.
		/// </summary>
		public void PopUIElement(UIElement element)
		{
			if (pHighlightedElement == element)
			{
				if (element != null)
				{
					element.pController.Dehighlighted();
				}
				ui_elements_.RemoveAt(ui_elements_.Count - 1);
			}
			else
			{
				Valrarel.Utilities.LogUtility.Log(Valrarel.Utilities.LogUtility.GetComponentFullName(element), "Element does not belong to the last item in ui_elements_ stack.", Valrarel.Utilities.LogTypeEnum.Warning);
			}
		}

		public void PopUIMenu(IMenu menu)
		{
			if (pActiveMenu == menu)
			{
				if (pHighlightedElement != null)
				{
					pHighlightedElement.pController.Dehighlighted();
				}
				ui_elements_.RemoveAt(ui_elements_.Count - 1);
			}
			else
			{
				Valrarel.Utilities.LogUtility.Log(Valrarel.Utilities.LogUtility.GetComponentFullName((MonoBehaviour)menu), "Element does not belong to the last item in ui_elements_ stack.", Valrarel.Utilities.LogTypeEnum.Warning);
			}
		}

		/// <summary>
		/// Removes every entry for the menu anywhere in the stack, dehighlighting each element
		/// first.
		/// </summary>
		public void RemoveUIMenuAll(IMenu menu)
		{
			for (int i = 0; i < ui_elements_.Count; ++i)
			{
				if (ui_elements_[i].pPair1 == menu)
				{
					if (ui_elements_[i].pPair2 != null)
					{
						ui_elements_[i].pPair2.pController.Dehighlighted();
					}
					ui_elements_.RemoveAt(i);
					// Steps back because RemoveAt shifts later entries down: for [A, B, A],
					// removing A at 0 moves B to 0, which must be checked next.
					--i;
				}
			}

		}

		public void OnDrawGizmos()
		{
			// ui_elements_ is only created in Awake, so the gizmo is drawn only in play mode.
			if (Application.isPlaying)
			{
				if (ui_elements_.Count > 0)
				{
					Gizmos.color = Color.magenta;
					Gizmos.DrawSphere(pHighlightedElement.transform.position, 1.0f);
				}
			}
		}

		private void UpdateCooldowns()
		{
			if (navigation_vector_.sqrMagnitude == 0)
			{
				CooldownUtility.PurgeCooldown("UINavigation");
			}

			if (Priterix.InputHandling.InputFoundationComponent.sSingleton.pUIPackage.pIncreaseButton.pPressed
					|| Priterix.InputHandling.InputFoundationComponent.sSingleton.pUIPackage.pDecreaseButton.pPressed)
			{
			}
			else
			{
				CooldownUtility.PurgeCooldown("UIIncreaseDecrease");
			}
		}

		void Update()
		{
			this.navigation_vector_ = Priterix.InputHandling.InputFoundationComponent.sSingleton.pUIPackage.pDirection;

			// Raycasters are turned off in joystick mode so pointer events do not reach the UI.
			UpdateGraphicRaycastersEnabled();
			UpdateCanvasScalersMatchValue();

			UpdateCooldowns();

			if (pEnabled && ui_elements_.Count > 0 && ui_elements_[ui_elements_.Count - 1].pPair1.ActiveMenuUpdate())
			{
				UIElement current = pHighlightedElement;
				// Navigation is tried only when the cooldown is over and a direction is held;
				// otherwise, or when no neighbour qualifies, the focused controller gets
				// UIFocusUpdate this frame.
				UIElement nav_target = CooldownUtility.CoolingDown("UINavigation") == false
										&& navigation_vector_.sqrMagnitude > 0f
										? current.GetNavigationTarget(navigation_vector_) : null;
				if (nav_target == null)
				{
					current.pController.UIFocusUpdate();
				}
				else
				{
					ForceNavigation(nav_target, ui_elements_.Count - 1);
				}
			}
		}

		private void UpdateGraphicRaycastersEnabled()
		{
			bool enable_raycaster = !Priterix.InputHandling.InputFoundationComponent.sSingleton.pUIPackage.pJoystickMode;
			for (int i = 0; i < graphic_raycasters_.Length; ++i)
			{
				graphic_raycasters_[i].enabled = enable_raycaster;
			}
		}

		private void UpdateCanvasScalersMatchValue()
		{
			float parameter = CameraManagerComponent.sSingleton.GetCanvasScalerSizeMatchParameter();
			for (int i = 0; i < canvas_scalers_.Length; ++i)
			{
				canvas_scalers_[i].matchWidthOrHeight = parameter;
			}
		}

		/// <summary>
		/// Unlike GetHighlightedElementForMenu, this scans from the bottom, so the oldest entry for
		/// the menu is changed; returns false if the menu has none.
		/// </summary>
		public bool ForceNavigationInMenu(IMenu menu, UIElement target)
		{
			for (int i = 0; i < ui_elements_.Count; ++i)
			{
				if (ui_elements_[i].pPair1 == menu)
				{
					ForceNavigation(target, i);
					return true;
				}
			}
			return false;
		}

		private void ForceNavigation(UIElement target, int index)
		{
			Debug.Log("Highlight on : " + Valrarel.Utilities.LogUtility.GetComponentFullName(target));
			// The cooldown ends navigation_cooldown_breaker_time_ after the current game time: at
			// time 10 with 0.25 it runs until 10.25, which limits how fast a held direction moves
			// focus.
			CooldownUtility.StartCooldown("UINavigation", Time.pGame.pTime + this.navigation_cooldown_breaker_time_, ()=>{ return Time.pGame.pTime; });
			// The old element is dehighlighted before the entry is replaced and the target is
			// highlighted, so the entry never leaves two elements highlighted.
			ui_elements_[index].pPair2.pController.Dehighlighted();
			ui_elements_[index].pPair2 = target;
			target.pController.Highlighted();
		}
	}

}
