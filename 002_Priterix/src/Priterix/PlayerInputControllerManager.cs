/*
 * Per-player hub that polls the active input source each unpaused frame and turns its output into
 * state machine events. Move, roll, primary, secondary, ability and soul sacrifice inputs push
 * events only on press and release edges. Ability types are mapped to data packages, and start
 * events are pushed only for unlocked packages. It also keeps aim directions and an optional
 * primary attack buffer and cache. Initialize must run before Update, and states call
 * SetInputState to switch between move-based and aim-based aiming.
 */
using UnityEngine;
using Priterix.Player;
using Priterix.Player.Input;
using Priterix.GameManager;
using Priterix.UI;

namespace Priterix {
	namespace Player {
		namespace Input {
			public class PlayerInputControllerManager : MonoBehaviour {
				#region <public>
				public delegate void AbilityChangeDelegate (AbilityDataPackage hud_package);

				/// <summary>
				/// Raised with the package whenever an ability is relinked; during Initialize this
				/// includes locked ones.
				/// </summary>
				public event AbilityChangeDelegate OnAbilityChanged;

				public bool IsMoveAxisInSense { get; protected set; }

				public Vector2 pInputMoveDirection { get; protected set; }

				public Vector2 pInputFaceAimDirection { get; protected set; }

				public Vector2 pInputWeaponAimDirection { get; protected set; }

				public Vector2 pFaceAimDirection { get; protected set; }

				public Vector2 pWeaponAimDirection { get; protected set; }

				public Vector2 pRollDirection { get; protected set; }

				/// <summary>
				/// Passed to GetAimAxis on every aim update to allow or block aiming from the move
				/// axis.
				/// </summary>
				public void SetCanSetAimAxisOnMoveAxis(bool value) {

					mCanSetAimAxisOnMoveAxis = value;
				}

				public bool isPrimaryAttackInSense { get; protected set; }

				public bool isSecondaryAttackInSense { get; protected set; }

				public bool IsAbilityInSense { get; protected set; }

				public bool IsRollInSense { get; protected set; }

				public bool pIsSoulSacrificeInSense { get; protected set; }

				public bool pJoystickBased {
					get { return active_input_controller_.pJoystickBased; }
				}

				public PlayerInputControllerComponentBase pActiveInputController {
					get { return active_input_controller_; } 
					set { active_input_controller_ = value; }
				}

				/// <summary>
				/// Requires the serialized active input controller to be set, since it is bound at
				/// the end. Clearing last_input_controller_ makes the first Update bind the
				/// controller again.
				/// </summary>
				public void Initialize(PlayerBase player) {
					player_ = player;
					mIsPotionInUse = new bool[System.Enum.GetValues(typeof(Priterix.Potion.PotionsEnum)).Length];
				
					last_input_controller_ = null;
	
					for(int i = 0; i < ability_data_packages_.Length; i++) {
						ability_data_packages_[i].player_level_stat_ = player_.GetPlayerLevel();
					}

					// Maps each ability type to an index into ability_data_packages_.
					active_ability_packages_ = new int[(int)PlayerAbilityTypeEnum.Max];

					// Links the first LockCount packages even while locked, so every slot points
					// at a package before input arrives. Each package links to the slot of its own
					// ability type, and the array needs at least LockCount entries.
					for(int i = 0; i < (int)PlayerAbilityTypeEnum.LockCount; ++i) {
						RaiseOnAbilityChanged(ability_data_packages_[i], true);
					}

					// The soul sacrifice slot points at the index equal to its enum value.
					// Example: if SoulSacrifice is 3, the package at index 3 is used.
					active_ability_packages_[(int)PlayerAbilityTypeEnum.SoulSacrifice] = (int)PlayerAbilityTypeEnum.SoulSacrifice;
				
					// Runs after the links are set, so the HUD shows the linked packages.
					UIParliament.sSingleton.RefreshAbilityHUDIcons(player_.pPlayerDescription.pPlayerNumberEnum);
				
					active_input_controller_.InitializeAsController(player);
				}

				/// <summary>
				/// Resets the move, aim and attack sense state so input from a previous level can't
				/// carry over. Both aims default to (1,0), pointing right.
				/// </summary>
				public void NewLevelInitialization () {

					IsMoveAxisInSense = false;

					pInputMoveDirection = Vector2.zero;
					pFaceAimDirection = new Vector2(1,0);
					pWeaponAimDirection = new Vector2(1,0);
					pRollDirection = Vector2.zero;
					mCanSetAimAxisOnMoveAxis = true;

					isPrimaryAttackInSense = false;
					isSecondaryAttackInSense = false;
					m_primaryAttackbufferEnabled = false;
					IsAbilityInSense = false;
				}

				/// <summary>
				/// Two-step lookup: ability type to package index, then index to package.
				/// </summary>
				public AbilityDataPackage GetActiveAbilityPackage(PlayerAbilityTypeEnum ability_type) {
					return ability_data_packages_[active_ability_packages_[(int)ability_type]];
				}

				public void RaiseOnAbilityChanged(AbilityDataPackage data_package) {
					RaiseOnAbilityChanged(data_package, false);
				}

				/// <summary>
				/// Locked packages are ignored unless even_locked is true. The loop searches the
				/// whole array, so if the package appears twice the last index wins. If it is not
				/// found the mapping is left unchanged, but listeners are still notified.
				/// </summary>
				public void RaiseOnAbilityChanged(AbilityDataPackage data_package, bool even_locked) {

					if (even_locked || !data_package.IsLocked()) {

						// we find the index of the hud package to link
						for(int index = 0; index < ability_data_packages_.Length; index++) {
							if(ability_data_packages_[index] == data_package) {
								active_ability_packages_[(int)data_package.ability_type_] = index;
							}
						}

						if (OnAbilityChanged != null) {
							OnAbilityChanged(data_package);
						}
					}
				}

				public AbilityDataPackage GetAbilityDataPackage(int index) {
					return ability_data_packages_[index];
				}
				#endregion </public>

				#region <protected>

				[SerializeField]
				protected AbilityDataPackage[] ability_data_packages_;

				protected int[] active_ability_packages_;
				#endregion </protected>

				#region <private>
				/// <summary>
				/// Swapping pActiveInputController at runtime is picked up here, and the new source
				/// is bound before use. Move runs before aim, so aiming uses this frame's move
				/// direction.
				/// </summary>
				void Update() {
					if (!GameManagerComponent.sSingleton.pIsPaused) {
						if (last_input_controller_ != active_input_controller_) {
							active_input_controller_.InitializeAsController(player_);
							last_input_controller_ = active_input_controller_;
						}
	
						if (active_input_controller_ != null) {

							HandleMoveOperations();
							HandleAimOperations();
							HandlePrimaryAttack();
							HandleSecondayAttack();
							HandleSpecialAbility();
							HandleRollOperations();
							HandleSoulSacrifice();

							// Interact and relic requests are ignored while the player is dead.
							if (active_input_controller_.GetIsInteractRequested() && player_.pHealth.pIsAlive) {
								player_.pInteractionManager.TryToInteract(player_);
							}

							if (active_input_controller_.GetIsDivineRelicRequested () && player_.pHealth.pIsAlive) {
								player_.pDivineRelicContainer.Use();
							}
						}
					}	
				}
				/// <summary>
				/// Press pushes Roll and release pushes RollUp. The direction is computed only
				/// while the button is held and is zero otherwise. It uses the move direction set
				/// earlier in this frame.
				/// </summary>
				protected virtual void HandleRollOperations() {
					bool roll_state = active_input_controller_.GetRollInputState();

					if (IsRollInSense && !roll_state) {
						player_.pHFSM.PushEvent((int)PlayerHFSMEventEnums.RollUp);
					} else if (!IsRollInSense && roll_state) {
						player_.pHFSM.PushEvent((int)PlayerHFSMEventEnums.Roll);
					}

					pRollDirection =  roll_state ? 
						active_input_controller_.GetRollDirection (IsMoveAxisInSense, pInputMoveDirection, player_.mFaceFourDirectionComponent.GetDirection4()) : Vector2.zero;
				
					IsRollInSense = roll_state;
				}

				/// <summary>
				/// Same edge pattern as the special ability; both use the soul sacrifice package's
				/// start and finish events.
				/// </summary>
				protected virtual void HandleSoulSacrifice() {
					bool state = active_input_controller_.GetSoulSacrificeInputState ();
				
					if (pIsSoulSacrificeInSense & !state) {
						PushAbilityFinishEvent (PlayerAbilityTypeEnum.SoulSacrifice);
					}
					else if (!pIsSoulSacrificeInSense && state) {
						PushAbilityStartEventIfNotLocked (PlayerAbilityTypeEnum.SoulSacrifice);
					}

					pIsSoulSacrificeInSense = state;
				}

				/// <summary>
				/// The start event needs an unlocked package, but the finish event is pushed on
				/// release either way.
				/// </summary>
				protected virtual void HandleSpecialAbility() {
					bool state = active_input_controller_.GetAbilityInputState ();

					if (IsAbilityInSense & !state) {
						PushAbilityFinishEvent (PlayerAbilityTypeEnum.Ability);
					}
					else if (!IsAbilityInSense && state) {
						PushAbilityStartEventIfNotLocked (PlayerAbilityTypeEnum.Ability);
					}

					IsAbilityInSense = state;
				}

				/// <summary>
				/// Sense flag flips before the push, so an event handler reading
				/// isSecondaryAttackInSense already sees the new value.
				/// </summary>
				protected virtual void HandleSecondayAttack () {
					bool state = false;
	
					state = active_input_controller_.GetSecondaryAttackInputState ();
				
					if (isSecondaryAttackInSense) {
						if (!state) {
							isSecondaryAttackInSense = false;
							PushAbilityFinishEvent (PlayerAbilityTypeEnum.Secondary);
						}
					} else {
						if (state) {
							isSecondaryAttackInSense = true;
							PushAbilityStartEventIfNotLocked (PlayerAbilityTypeEnum.Secondary);
						}
					}
				}
				/// <summary>
				/// Besides the edge events, a press is stored in the cache when the cache is
				/// enabled. An enabled buffer switches off once unscaled time reaches its end time.
				/// </summary>
				protected virtual void HandlePrimaryAttack ()
				{
					bool state = false;

					state = active_input_controller_.GetPrimaryAttackInputState ();

					if (isPrimaryAttackInSense) {
						if (!state) {
							isPrimaryAttackInSense = false;
							PushAbilityFinishEvent (PlayerAbilityTypeEnum.Primary);
						}
					} else {
						if (state) {
							isPrimaryAttackInSense = true;
							PushAbilityStartEventIfNotLocked (PlayerAbilityTypeEnum.Primary);

							if (m_primaryAttackCacheEnabled)
							{
								m_primaryAttackCacheValue = true;
							}
						}
					}

					if (m_primaryAttackbufferEnabled && Time.unscaledTime2 >= m_primaryAttackBufferEndTime)
					{
						m_primaryAttackbufferEnabled = false;
					}
				}

				/// <summary>
				/// Joystick input always resolves as MoveBased, whatever state was set. Face and
				/// weapon aims resolve separately, and each keeps its last value when the source
				/// gives nothing better. The ground cursor arrow follows the face aim.
				/// </summary>
				protected virtual void HandleAimOperations ()
				{
	
					InputStatesEnum state = pJoystickBased ? InputStatesEnum.MoveBased : input_state_;

					Vector2 face_aim_vector;

					active_input_controller_.GetSensedFaceAimAxis(player_, out face_aim_vector);

					pInputFaceAimDirection = face_aim_vector;
					pFaceAimDirection = active_input_controller_.GetAimAxis(pFaceAimDirection, state, pInputMoveDirection, pInputFaceAimDirection, mCanSetAimAxisOnMoveAxis);

				
					Vector2 weapon_aim_vector;

					active_input_controller_.GetSensedWeaponAimAxis(player_, out weapon_aim_vector);

					pInputWeaponAimDirection = weapon_aim_vector;
					pWeaponAimDirection = active_input_controller_.GetAimAxis(pWeaponAimDirection, state, pInputMoveDirection, pInputWeaponAimDirection, mCanSetAimAxisOnMoveAxis);

					player_.mPlayerGroundCursorArrow.SetDirection(pFaceAimDirection.normalized);
				}

				/// <summary>
				/// Same move sensing as HandleMoveOperations, but no events are pushed; it then
				/// refreshes aim. SetInputState calls it, so a state change updates aim right away
				/// rather than on the next Update.
				/// </summary>
				private void UpdateInputDirection() {
					Vector2 vec;

					bool is_axis_operating = active_input_controller_.GetSensedMoveAxis(out vec);

					pInputMoveDirection = is_axis_operating ? vec.normalized : Vector2.zero;

					HandleAimOperations();
				}

				/// <summary>
				/// Move and StopMoving are pushed only when moving starts or stops. NotInactive is
				/// pushed on every frame with move input. Starting to move clears a cached primary
				/// press when the cache was enabled with cancellation.
				/// </summary>
				protected virtual void HandleMoveOperations ()
				{
					Vector2 vec;

					bool is_axis_operating = active_input_controller_.GetSensedMoveAxis(out vec);

					pInputMoveDirection = is_axis_operating ? vec.normalized : Vector2.zero;

					// --------------------MOVE ACTION---------------------
					if (IsMoveAxisInSense) {
						if (pInputMoveDirection.sqrMagnitude == 0) {
							IsMoveAxisInSense = false;
							player_.pHFSM.PushEvent((int)PlayerHFSMEventEnums.StopMoving);
						}
					} else {
						if (pInputMoveDirection.sqrMagnitude != 0) {
							
							if (m_primaryAttackCacheEnabled && m_primaryAttackCacheCancelation)
							{
								m_primaryAttackCacheValue = false;
							}

							IsMoveAxisInSense = true;
							player_.pHFSM.PushEvent((int)PlayerHFSMEventEnums.Move);
						}
					}

					if (pInputMoveDirection.sqrMagnitude != 0) {
						player_.pHFSM.PushEvent((int)PlayerHFSMEventEnums.NotInactive);
					}

				}
				/// <summary>
				/// Finish events ignore the lock, so a release always reaches the state machine.
				/// </summary>
				private void PushAbilityFinishEvent(PlayerAbilityTypeEnum ability_type) {
					AbilityDataPackage data = GetActiveAbilityPackage(ability_type);
					player_.pHFSM.PushEvent((int)data.hfsm_finish_event_);
				}

				/// <summary>
				/// Public so states can start an attack on entry while the button is still held.
				/// </summary>
				public void PushAbilityStartEventIfNotLocked(PlayerAbilityTypeEnum ability_enum) {
					AbilityDataPackage data = GetActiveAbilityPackage(ability_enum);

					if (!data.IsLocked()) {
						player_.pHFSM.PushEvent((int)data.hfsm_start_event_);
					}
				}

				public void SetInputState(InputStatesEnum inputState) {
					input_state_ = inputState;
					UpdateInputDirection();
				}

				// |duration| is in seconds
				public void SetPrimaryAttackBufferByDurationEnabled(float duration)
				{
					// Example: a duration of 0.2 at unscaled time 10 keeps the buffer on until
					// 10.2; HandlePrimaryAttack then switches it off.
					m_primaryAttackbufferEnabled = true;
					m_primaryAttackBufferEndTime = Time.unscaledTime2 + duration;
				}

				/// <summary>
				/// Starting the cache clears any earlier stored press.
				/// </summary>
				public void EnablePrimaryAttackCache(bool cancelation_Enabled = false)
				{
					m_primaryAttackCacheEnabled = true;
					m_primaryAttackCacheValue = false;
					m_primaryAttackCacheCancelation = cancelation_Enabled;
				}

				/// <summary>
				/// Read-and-clear: a cached press is reported true once, then false until the next
				/// press.
				/// </summary>
				public bool GetPrimaryAttackCache()
				{
					bool res = m_primaryAttackCacheValue;
					m_primaryAttackCacheValue = false;
					return res;
				}

				public void DisablePrimaryAttackCache()
				{
					m_primaryAttackCacheEnabled = false;
					m_primaryAttackCacheValue = false;
				}

				private bool m_primaryAttackCacheEnabled;
				private bool m_primaryAttackCacheValue;
				private bool m_primaryAttackCacheCancelation;

				private bool mCanSetAimAxisOnMoveAxis;

				private bool m_primaryAttackbufferEnabled;
				private float m_primaryAttackBufferEndTime; // in seconds

				#region <INPUT_TYPE_AND_CONTROLLER>
				[SerializeField]
				private PlayerInputControllerComponentBase active_input_controller_;

				private PlayerInputControllerComponentBase last_input_controller_;
				#endregion </INPUT_TYPE_AND_CONTROLLER>

				private bool[] mIsPotionInUse;

				private PlayerBase player_;

				/// <summary>
				/// Set by SetInputState; only non-joystick aiming reads it.
				/// </summary>
				private InputStatesEnum input_state_;

				#endregion </private>
			}
		}
	}
}
