/*
 * Keyboard-and-gamepad input source for one player. It reads the character input pack chosen by
 * the player's number from the input foundation singleton. It turns that pack's axes and buttons
 * into the values the input manager asks for. It also settles aim direction and roll direction,
 * with separate rules for joystick and non-joystick input.
 */
using UnityEngine;
using Valrarel;

namespace Priterix {
	namespace Player {
		namespace Input {
			public class NormalPlayerInputControllerComponent : PlayerInputControllerComponentBase {
				private const float trigger_dead_zone = 0f;

				[SerializeField]
				private Transform aim_pivot_;

				[SerializeField]
				private Transform shoot_pivot_;

				/// <summary>
				/// Set in InitializeAsController from the player number enum; before that it is 0.
				/// </summary>
				private int low_input_index_;

				private PlayerBase player_;
			
				/// <summary>
				/// Looked up from the singleton on every access, so nothing is cached between
				/// calls.
				/// </summary>
				private InputHandling.CharacterInputMappingPack pLowInput {
					get {
						return InputHandling.InputFoundationComponent.sSingleton.GetCharacterPack(low_input_index_);
					}
				}

				public override bool pJoystickBased { get { return pLowInput.pJoystickMode; } }

				/// <summary>
				/// Returns false, so the lock check in GetAimAxis never blocks aiming from the move
				/// axis.
				/// </summary>
				private bool GetIsAimAxisLocked() {
					return false;
				}

				public override void InitializeAsController(PlayerBase player) {
					player_ = player;

					low_input_index_ = (int)player_.pPlayerDescription.pPlayerNumberEnum;
				}
			
				/// <summary>
				/// The vector is read relative to the player's move transform; the return value
				/// tells whether the axis is active.
				/// </summary>
				public override bool GetSensedMoveAxis(out Vector2 vec) {
					vec = pLowInput.pMovement.GetValue(player_.GetMoveTransform());

					return pLowInput.pMovement.pActive;
				}

				public override bool GetSensedFaceAimAxis(PlayerBase player, out Vector2 vec) {
					// Without a serialized aim pivot, aiming is measured from the player's own
					// transform.
					vec = pLowInput.pFaceAiming.GetValue(aim_pivot_ == null ? player.pTransform : aim_pivot_.transform);

					return pLowInput.pFaceAiming.pActive;
				}

				public override bool GetSensedWeaponAimAxis(PlayerBase player, out Vector2 vec) {
					vec = pLowInput.pWeaponAiming.GetValue(shoot_pivot_ == null ? player.pTransform : shoot_pivot_.transform);

					return pLowInput.pWeaponAiming.pActive;
				}

				/// <summary>
				/// Joystick: a nonzero sensed aim wins; otherwise the move axis is used if allowed
				/// and nonzero; otherwise the previous aim stays. Example: sensed (0,0), move
				/// (0,1), allowed, gives (0,1). Without joystick, AimBased returns the sensed aim
				/// even when zero, and MoveBased returns the move axis. Any other input state keeps
				/// the current aim.
				/// </summary>
				public override Vector2 GetAimAxis(Vector2 current_aim_axis, InputStatesEnum input_state, Vector2 move_axis, Vector2 sensed_aim_axis, bool can_set_aim_axis_on_move_axis) {

					if (pJoystickBased) {
						switch (input_state) {
						case InputStatesEnum.AimBased:
						case InputStatesEnum.MoveBased:

							if (sensed_aim_axis.sqrMagnitude != 0) {
								return sensed_aim_axis;
							}

							if (can_set_aim_axis_on_move_axis && !GetIsAimAxisLocked()) {
								if (move_axis.sqrMagnitude != 0) {
									return move_axis;
								}
							}
							
							break;
						}

					} else {
						switch (input_state) {
						case InputStatesEnum.AimBased:
							return sensed_aim_axis;
						case InputStatesEnum.MoveBased:
							return move_axis;
							
						}
					}

					return current_aim_axis;
				}

				/// <summary>
				/// These button getters report held state; the manager turns them into press and
				/// release edges itself.
				/// </summary>
				public override bool GetPrimaryAttackInputState() {
					return pLowInput.GetButton(InputHandling.CharacterControlButton.PrimaryAttack).pPressed;
				}

				public override bool GetSoulSacrificeInputState() {
					return pLowInput.GetButton(InputHandling.CharacterControlButton.SoulSacrifice).pPressed;
				}

				public override bool GetSecondaryAttackInputState() {
					return pLowInput.GetButton(InputHandling.CharacterControlButton.SecondaryAttack).pPressed;
				}

				public override bool GetAbilityInputState() {
					return pLowInput.GetButton(InputHandling.CharacterControlButton.Ability).pPressed;
				}
			
				public override bool GetRollInputState() {
					return pLowInput.GetButton(InputHandling.CharacterControlButton.Roll).pPressed;
				}

				public override Vector2 GetRollDirection (bool move_in_sense, Vector2 move_direction, DirectionEnum face_direction) {
					return GetTransformBasedRollDirection (move_in_sense, move_direction, face_direction);
				}

				/// <summary>
				/// With move input, rolls along its normalized direction; otherwise along the
				/// four-way facing. A diagonal or other value of face_direction throws.
				/// </summary>
				private Vector2 GetTransformBasedRollDirection (bool move_in_sense, Vector2 move_direction, DirectionEnum face_direction) {
					if (move_in_sense)
						return move_direction.normalized;

					switch (face_direction) {
					case DirectionEnum.Up: {
							return new Vector2(0, 1);
						}
					case DirectionEnum.Down: {
							return new Vector2(0, -1);
						}
					case DirectionEnum.Left: {
							return new Vector2(-1, 0);
						}
					case DirectionEnum.Right: {
							return new Vector2(1, 0);
						}
					default:
						throw new System.Exception("DirectionEnum passed as face_direction is not one of 4 main directions.");

					}
				}

				/// <summary>
				/// Just-pressed rather than held, so keeping the button down triggers one
				/// interaction only.
				/// </summary>
				public override bool GetIsInteractRequested() {
					return pLowInput.GetButton(InputHandling.CharacterControlButton.Interaction).pJustPressed;
				}

				public override bool GetIsDivineRelicRequested() {
					return pLowInput.GetButton(InputHandling.CharacterControlButton.Relic).pJustPressed;
				}
			}
		}
	}
}
