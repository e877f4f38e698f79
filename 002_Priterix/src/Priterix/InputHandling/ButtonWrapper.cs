/*
 * One mapped input button: a keyboard key or a mouse button, read from the engine's input each time
 * it is asked (held, or pressed this frame).
 */
using System;
using UnityEngine;

namespace Priterix.InputHandling
{
	[Serializable]
	public class ButtonWrapper
	{
		#region Fields
		[SerializeField]
		private ButtonInputType input_type_;

		[SerializeField]
		private KeyCode key_code_;

		[SerializeField]
		private int mouse_button_;
		#endregion

		#region Constructors
		public ButtonWrapper()
		{
		}

		public ButtonWrapper(KeyCode key_code)
		{
			input_type_ = ButtonInputType.KeyboardButton;
			key_code_ = key_code;
		}

		public ButtonWrapper(int mouse_button)
		{
			input_type_ = ButtonInputType.MouseButton;
			mouse_button_ = mouse_button;
		}
		#endregion

		#region Properties
		/// <summary>
		/// The button is held down. Axis buttons read nothing: the engine stand-in has no axes.
		/// </summary>
		public bool pPressed
		{
			get
			{
				switch (input_type_)
				{
					case ButtonInputType.KeyboardButton:
						return key_code_ != KeyCode.None && Input.GetKey(key_code_);
					case ButtonInputType.MouseButton:
						return Input.GetMouseButton(mouse_button_);
					default:
						return false;
				}
			}
		}

		/// <summary>
		/// The button went down this frame
		/// </summary>
		public bool pJustPressed
		{
			get
			{
				switch (input_type_)
				{
					case ButtonInputType.KeyboardButton:
						return key_code_ != KeyCode.None && Input.GetKeyDown(key_code_);
					case ButtonInputType.MouseButton:
						return Input.GetMouseButtonDown(mouse_button_);
					default:
						return false;
				}
			}
		}
		#endregion
	}
}
