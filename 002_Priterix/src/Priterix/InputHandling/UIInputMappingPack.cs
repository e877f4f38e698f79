/*
 * The inputs of the menus: navigation direction, accept, cancel, pause, increase / decrease and
 * tab switch buttons, the home loitering camera input, and whether they come from a joystick.
 */
using System;
using UnityEngine;

namespace Priterix.InputHandling
{
	/// <summary>
	/// Serialized bundle of the menu inputs, built by the input foundation's default layout or
	/// filled from the scene. Every button and entry is handed out as the object itself, so callers
	/// read live input through it.
	/// </summary>
	[Serializable]
	public class UIInputMappingPack
	{
		#region Fields
		[SerializeField]
		private bool joystick_mode_;

		/// <summary>
		/// Read through pDirection on every access, so each read samples the keys or mouse anew.
		/// </summary>
		[SerializeField]
		private Vector2InputMappingEntry direction_ = new Vector2InputMappingEntry();

		[SerializeField]
		private ButtonWrapper accept_button_ = new ButtonWrapper();

		[SerializeField]
		private ButtonWrapper cancel_button_ = new ButtonWrapper();

		[SerializeField]
		private ButtonWrapper pause_button_ = new ButtonWrapper();

		[SerializeField]
		private ButtonWrapper increase_button_ = new ButtonWrapper();

		[SerializeField]
		private ButtonWrapper decrease_button_ = new ButtonWrapper();

		[SerializeField]
		private ButtonWrapper next_tab_button_ = new ButtonWrapper();

		[SerializeField]
		private ButtonWrapper prev_tab_button_ = new ButtonWrapper();

		/// <summary>
		/// Exposed as the entry itself, not a value, so the caller can pass a pivot to GetValue for
		/// the mouse direction.
		/// </summary>
		[SerializeField]
		private Vector2InputMappingEntry loitering_data_ = new Vector2InputMappingEntry();
		#endregion

		#region Constructors
		/// <summary>
		/// Leaves each field as its own parameterless instance from the field initializers;
		/// serialization fills them from the scene.
		/// </summary>
		public UIInputMappingPack()
		{
		}

		/// <summary>
		/// Stores the given references as they are. A null argument stays null, so for example
		/// pDirection would then throw NullReferenceException.
		/// </summary>
		public UIInputMappingPack(bool joystick_mode, Vector2InputMappingEntry direction, ButtonWrapper accept_button, ButtonWrapper cancel_button, ButtonWrapper pause_button,
			ButtonWrapper increase_button, ButtonWrapper decrease_button, ButtonWrapper next_tab_button, ButtonWrapper prev_tab_button, Vector2InputMappingEntry loitering_data)
		{
			joystick_mode_ = joystick_mode;
			direction_ = direction;
			accept_button_ = accept_button;
			cancel_button_ = cancel_button;
			pause_button_ = pause_button;
			increase_button_ = increase_button;
			decrease_button_ = decrease_button;
			next_tab_button_ = next_tab_button;
			prev_tab_button_ = prev_tab_button;
			loitering_data_ = loitering_data;
		}
		#endregion

		#region Properties
		/// <summary>
		/// The button properties return the stored wrappers; asking pPressed or pJustPressed on
		/// them reads the engine input at that moment.
		/// </summary>
		public bool pJoystickMode { get { return joystick_mode_; } }
		/// <summary>
		/// The menu navigation direction
		/// </summary>
		public Vector2 pDirection { get { return direction_.GetValue(); } }
		public ButtonWrapper pAcceptButton { get { return accept_button_; } }
		public ButtonWrapper pCancelButton { get { return cancel_button_; } }
		public ButtonWrapper pPauseButton { get { return pause_button_; } }
		public ButtonWrapper pIncreaseButton { get { return increase_button_; } }
		public ButtonWrapper pDecreaseButton { get { return decrease_button_; } }
		public ButtonWrapper pNextTabButton { get { return next_tab_button_; } }
		public ButtonWrapper pPrevTabButton { get { return prev_tab_button_; } }
		/// <summary>
		/// The input that moves the home loitering camera
		/// </summary>
		public Vector2InputMappingEntry pLoiteringData { get { return loitering_data_; } }
		#endregion
	}
}
