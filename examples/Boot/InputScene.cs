// The boot scene's input foundation with a gamepad, as a designer sets its menus' pack in the editor: joystick mode, the
// pad's buttons (A accept, B cancel, Start pause, Y / X increase / decrease, RB / LB next / previous tab). The game's
// 2D inputs are key axes or the mouse, and a pad's d-pad and sticks are no KeyCodes: its directions are the arrow keys.
using UnityEngine;
using Priterix.InputHandling;

namespace Priterix.Boot
{
	public partial class BootScene
	{
		#region Input
		// The scene's input foundation holds the gamepad's menu pack; the players' pack stays the game's default.
		public bool pJoystick { get; set; }

		private static UIInputMappingPack GamepadUIPackage()
		{
			return new UIInputMappingPack(true,
				new Vector2InputMappingEntry(KeyCode.UpArrow, KeyCode.DownArrow, KeyCode.LeftArrow, KeyCode.RightArrow),
				new ButtonWrapper(KeyCode.JoystickButton0),
				new ButtonWrapper(KeyCode.JoystickButton1),
				new ButtonWrapper(KeyCode.JoystickButton7),
				new ButtonWrapper(KeyCode.JoystickButton3),
				new ButtonWrapper(KeyCode.JoystickButton2),
				new ButtonWrapper(KeyCode.JoystickButton5),
				new ButtonWrapper(KeyCode.JoystickButton4),
				new Vector2InputMappingEntry(KeyCode.UpArrow, KeyCode.DownArrow, KeyCode.LeftArrow, KeyCode.RightArrow));
		}
		#endregion
	}
}
