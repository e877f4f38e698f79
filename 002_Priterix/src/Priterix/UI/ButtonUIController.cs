/*
 * Drives a button's look through four states and forwards UI-navigation calls to the wrapped
 * controller assigned in target_ui_controller_. Pointer events set two flags, which
 * FindAndSetState turns into a state, and these events are ignored in joystick mode. Navigation
 * calls from UIManager set states directly. Each state has a list of per-target modifier entries.
 * SetState first restores the entries of the state being left and then applies those of the new
 * state, working from the positions and scales captured in Awake. Highlight and Normal also toggle
 * an optional overlay and notify the wrapped controller, while Selected adds the press sound.
 */
using System;
using UnityEngine;
using Valrarel.Utilities;
using UnityEngine.UI;

namespace Priterix.UI
{
	public class ButtonUIController : MonoBehaviour, IUIElementController
	{
		public enum State
		{
			Deactivated,
			Normal,
			Highlight,
			Press,
		}

		/// <summary>
		/// Per-target settings for one state; target_index_ selects the same slot in targets_,
		/// default_positions_ and default_scales_, so it must lie within targets_.
		/// </summary>
		[Serializable]
		private class TargetStateData
		{
			/// <summary>
			/// null means the target keeps in its original form.
			/// </summary>
			public ButtonUIControllerTargetModifierAsset modifier_;
			public int target_index_;
			/// <summary>
			/// if it is not supported by the modifier, it has no effect.
			/// </summary>
			public string text_;
		}

		[SerializeField]
		private MonoBehaviour target_ui_controller_;
		private IUIElementController ui_controller_;

		[SerializeField]
		private Graphic[] targets_;
		[SerializeField]
		private TargetStateData[] deactive_state_data_;
		[SerializeField]
		private TargetStateData[] normal_state_data_;
		[SerializeField]
		private TargetStateData[] highlight_state_data_;
		[SerializeField]
		private TargetStateData[] press_state_data_;
		[SerializeField]
		private string press_fmod_event_;
		[SerializeField]
		private State current_state_ = State.Normal;
		[SerializeField]
		private Transform highlight_overlay_;

		/// <summary>
		/// Captured once in Awake before any modifier runs, so every Modify and Restore works from
		/// the original layout and offsets do not pile up across state changes.
		/// </summary>
		private Vector3[] default_positions_;
		private Vector3[] default_scales_;
		/// <summary>
		/// Indexed by the State value, so the slot order filled in Awake must match the enum order,
		/// Deactivated 0 through Press 3.
		/// </summary>
		private TargetStateData[][] state_data_;

		private bool pointer_inside_;
		private bool pointer_down_;

		private void Awake()
		{
			// Throws InvalidCastException if the assigned component does not implement
			// IUIElementController.
			ui_controller_ = (IUIElementController)target_ui_controller_;

			state_data_ = new TargetStateData[4][];

			state_data_[(int)State.Deactivated] = deactive_state_data_;
			state_data_[(int)State.Normal] = normal_state_data_;
			state_data_[(int)State.Highlight] = highlight_state_data_;
			state_data_[(int)State.Press] = press_state_data_;

			default_positions_ = new Vector3[targets_.Length];
			default_scales_ = new Vector3[targets_.Length];

			for (int i = 0; i < targets_.Length; ++i)
			{
				default_positions_[i] = targets_[i].rectTransform.anchoredPosition3D;
				default_scales_[i] = targets_[i].rectTransform.localScale;
			}
		}

		private TargetStateData[] GetStateData()
		{
			return GetStateData(current_state_);
		}

		private TargetStateData[] GetStateData(State state)
		{
			return GetStateData((int)state);
		}

		private TargetStateData[] GetStateData(int state)
		{
			return state_data_[state];
		}

		public void PointerEnter_EventHandler()
		{
			// Pointer input only counts outside joystick mode; in joystick mode, states change
			// through the IUIElementController calls instead.
			if (!Priterix.InputHandling.InputFoundationComponent.sSingleton.pUIPackage.pJoystickMode)
			{
				pointer_inside_ = true;
				FindAndSetState();
			}
		}

		public void PointerExit_EventHandler()
		{
			if (!Priterix.InputHandling.InputFoundationComponent.sSingleton.pUIPackage.pJoystickMode)
			{
				pointer_inside_ = false;
				FindAndSetState();
			}
		}

		public void PointerDown_EventHandler()
		{
			if (!Priterix.InputHandling.InputFoundationComponent.sSingleton.pUIPackage.pJoystickMode)
			{
				pointer_down_ = true;
				FindAndSetState();
			}
		}

		public void PointerUp_EventHandler()
		{
			if (!Priterix.InputHandling.InputFoundationComponent.sSingleton.pUIPackage.pJoystickMode)
			{
				pointer_down_ = false;
				FindAndSetState();
			}
		}

		/// <summary>
		/// A press counts only while the pointer is inside: pressing and dragging out gives Normal,
		/// and returning with the button still down gives Press again.
		/// </summary>
		private void FindAndSetState()
		{
			if (pointer_inside_)
			{
				if (pointer_down_)
				{
					SetState(State.Press);
				}
				else
				{
					SetState(State.Highlight);
				}
			}
			else
			{
				SetState(State.Normal);
			}
		}

		/// <summary>
		/// Runs even when state equals current_state_, which restores and then reapplies that
		/// state's entries. Entries with a null modifier are skipped in both passes.
		/// </summary>
		private void SetState(State state)
		{
			// restore
			TargetStateData[] previous = GetStateData();
			for (int i = 0; i < previous.Length; ++i)
			{
				int index = previous[i].target_index_;
				if (previous[i].modifier_ != null)
					previous[i].modifier_.Restore(targets_[index], default_positions_[index], default_scales_[index]);
			}

			// modify
			TargetStateData[] current = GetStateData(state);
			for (int i = 0; i < current.Length; ++i)
			{
				int index = current[i].target_index_;
				if (current[i].modifier_ != null)
					current[i].modifier_.Modify(targets_[index], default_positions_[index], default_scales_[index],
						current[i].text_);
			}

			// Must be set after the restore pass, because that pass reads the old state through
			// GetStateData().
			current_state_ = state;

			// Press and Deactivated change only the visuals; the overlay and the wrapped
			// controller are touched only on Highlight and Normal.
			if (state == State.Highlight)
			{
				if (highlight_overlay_ != null)
				{
					highlight_overlay_.gameObject.SetActive(true);
					// Places the overlay at this button's world position each time it is
					// highlighted.
					highlight_overlay_.position = transform.position;
				}
				ui_controller_.Highlighted();
			}
			else if (state == State.Normal)
			{
				if (highlight_overlay_ != null)
				{
					highlight_overlay_.gameObject.SetActive(false);
				}
				ui_controller_.Dehighlighted();
			}
		}

		#region IUIElementController

		public string GetName()
		{
			return "Button of " + ui_controller_.GetName();
		}

		public void Highlighted()
		{
			SetState(State.Highlight);
		}

		public void Dehighlighted()
		{
			SetState(State.Normal);
		}

		public bool IsHighlighted()
		{
			return current_state_ == State.Highlight;
		}

		public void Selected()
		{
			// The wrapped controller's Selected runs after the visuals switch to Press; the sound
			// plays at the origin only when an event path is set.
			SetState(State.Press);
			ui_controller_.Selected();
			if (!String.IsNullOrEmpty(press_fmod_event_))
			{
				FMODUtility.PlayFMODOneShot(Vector3.zero, press_fmod_event_);
			}
		}

		public bool IsEnabled()
		{
			// Counts as enabled only when this component is active and enabled and the wrapped
			// controller also reports enabled.
			return isActiveAndEnabled && ui_controller_.IsEnabled();
		}

		public UIElement GetUIElement()
		{
		    return ui_controller_.GetUIElement();
		}

        public void UIFocusUpdate()
        {
			ui_controller_.UIFocusUpdate();

			// The UIAccept cooldown is started before Selected, so another accept press during the
			// cooldown does not select again.
			if (Priterix.InputHandling.InputFoundationComponent.sSingleton.pUIPackage.pAcceptButton.pJustPressed)
			{
				if (!Priterix.InputHandling.CooldownUtility.CoolingDown("UIAccept"))
				{
					Priterix.InputHandling.CooldownUtility.StartUIAcceptCooldown();
					Selected();
				}
			}
        }

        public IMenu GetMenu()
		{
			return ui_controller_.GetMenu();
		}

		#endregion
	}
}
