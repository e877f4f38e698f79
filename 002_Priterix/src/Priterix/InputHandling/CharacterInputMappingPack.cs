/*
 * The inputs of one player's character: a button for each CharacterControlButton, the movement and
 * the face and weapon aiming, and whether they come from a joystick.
 */
using System;
using UnityEngine;

namespace Priterix.InputHandling
{
	[Serializable]
	public class CharacterInputMappingPack
	{
		#region Fields
		[SerializeField]
		private bool joystick_mode_;

		/// <summary>
		/// One button for each CharacterControlButton, in the enum's order
		/// </summary>
		[SerializeField]
		private ButtonWrapper[] buttons_ = new ButtonWrapper[(int)CharacterControlButton.COUNT];

		[SerializeField]
		private Vector2InputMappingEntry movement_ = new Vector2InputMappingEntry();

		[SerializeField]
		private Vector2InputMappingEntry face_aiming_ = new Vector2InputMappingEntry();

		[SerializeField]
		private Vector2InputMappingEntry weapon_aiming_ = new Vector2InputMappingEntry();
		#endregion

		#region Constructors
		public CharacterInputMappingPack()
		{
		}

		public CharacterInputMappingPack(bool joystick_mode, ButtonWrapper[] buttons, Vector2InputMappingEntry movement, Vector2InputMappingEntry face_aiming, Vector2InputMappingEntry weapon_aiming)
		{
			joystick_mode_ = joystick_mode;
			buttons_ = buttons;
			movement_ = movement;
			face_aiming_ = face_aiming;
			weapon_aiming_ = weapon_aiming;
		}
		#endregion

		#region Properties
		public bool pJoystickMode { get { return joystick_mode_; } }
		public Vector2InputMappingEntry pMovement { get { return movement_; } }
		public Vector2InputMappingEntry pFaceAiming { get { return face_aiming_; } }
		public Vector2InputMappingEntry pWeaponAiming { get { return weapon_aiming_; } }
		#endregion

		#region Methods
		/// <summary>
		/// The button mapped to the control (an unmapped control gets a button that is never pressed)
		/// </summary>
		public ButtonWrapper GetButton(CharacterControlButton control)
		{
			int index = (int)control;
			if (buttons_ == null || index < 0 || index >= buttons_.Length || buttons_[index] == null)
			{
				return new ButtonWrapper();
			}

			return buttons_[index];
		}
		#endregion
	}
}
