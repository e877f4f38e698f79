/*
 * Contract that each input source fulfils for the input manager. A source says if it is
 * joystick-based and gets bound to a player. It reports move and aim axes, each with a flag saying
 * whether that axis is active. It resolves an aim vector from the input state, reports held
 * buttons and roll direction, and reports one-shot interact and relic requests.
 */
using Priterix.Player;
using UnityEngine;
using Valrarel;

namespace Priterix {
	namespace Player {
		namespace Input {
			public abstract class PlayerInputControllerComponentBase : MonoBehaviour, IPlayerInputController {

				public abstract bool pJoystickBased { get; }

				public abstract void  InitializeAsController (PlayerBase player);

				public abstract bool GetSensedMoveAxis(out Vector2 vec);

				public abstract bool GetSensedFaceAimAxis(PlayerBase player, out Vector2 vec);

				public abstract bool GetSensedWeaponAimAxis (PlayerBase player, out Vector2 vec);

				/// <summary>
				/// Returns the new aim; implementations return current_aim_axis when they have no
				/// better value.
				/// </summary>
				public abstract Vector2 GetAimAxis(Vector2 current_aim_axis, InputStatesEnum input_state, Vector2 move_axis, Vector2 sensed_aim_axis, bool can_set_aim_axis_on_move_axis);

				public abstract bool GetPrimaryAttackInputState();

				public abstract bool GetSoulSacrificeInputState();

				public abstract bool GetSecondaryAttackInputState();

				public abstract bool GetAbilityInputState();

				public abstract bool GetRollInputState();

				public abstract Vector2 GetRollDirection (bool move_in_sense, Vector2 move_direction, DirectionEnum face_direction);
			
				public abstract bool GetIsInteractRequested ();

				public abstract bool GetIsDivineRelicRequested ();
			}
		}
	}
}
