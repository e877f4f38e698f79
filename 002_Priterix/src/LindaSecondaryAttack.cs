/*
 * Runs Linda's secondary explosive-arrow ability. Enter records use of Linda_Secondary, starts the
 * explosive-arrow cooldown and resets the SECONDARY input package. BeforeFirstUpdate locks facing,
 * fixes the target and plays the ExplosiveArrow animation. The ANIMATION_SHOOT notification fires
 * from the sky at that target, and Exit unlocks facing.
 */
using UnityEngine;
using Priterix;
using Priterix.Player;
using Priterix.Effect;
using Priterix.Player.Input;
using Priterix.Enemy;
using UnityEngine.UI;

public class LindaSecondaryAttack: ZenraRen.State, ICooldownAbility
{
	Priterix.Player.Linda m_player;
	Vector2 target_pos_;

	RangeWeaponComponent pRangeWeapon { get { return m_player.pSAttackRangeWeapon; } }

	[ZenraRen.ExposeField]
	public RemainingCooldownStatAsset remaining_explosive_arrow_cooldown_stat_;

	public override void InitializeState ()
	{
		base.InitializeState ();

		m_player = this.pGameObjectTransform.GetComponent<Priterix.Player.Linda> ();
		remaining_explosive_arrow_cooldown_stat_.ForceMakeAvailable ();
	}

	void OnNewLevelStart ()
	{

	}

	#region ICallback implementation

	public override void CheckNotification (object sender, params object[] notification_parameters)
	{
		// Expects the first parameter to be a boxed int; an empty array or another type throws
		// here.
		Priterix_NotificationsEnum notification = (Priterix_NotificationsEnum)(int)notification_parameters [0];

		if (notification == Priterix_NotificationsEnum.ANIMATION_SHOOT) {
			// Uses target_pos_ as fixed in BeforeFirstUpdate, so moving the marker or mouse later
			// does not retarget the shot.
			pRangeWeapon.ShootFromSkyOnTarget (m_player, target_pos_, null);
		}
	}

	#endregion

	protected override void BeforeFirstUpdate (int event_code, object sender, params object[] event_parameters)
	{
		m_player.mFaceFourDirectionComponent.Lock ();

		if (m_player.pPlayerInputsController.pJoystickBased) {
			// Joystick mode reads the marker placed by the adjustment state; mouse mode converts
			// the cursor's screen position to world space.
			target_pos_ = m_player.pSecondaryAbilityTargetMarker.transform.position;
		} else {
			target_pos_ = Priterix.CameraManager.CameraManagerComponent.sSingleton.ScreenToWorldPoint (Input.mousePosition);
		}

		m_player.pAnimation.Play (PlayerAnimationStates.Linda.ExplosiveArrow, FaceDirectionMode.None);
	}

	protected override void Enter (int event_code, object sender, params object[] event_parameters)
	{
		m_player.AbilityUsed (PlayerAbilityEnum.Linda_Secondary);

		remaining_explosive_arrow_cooldown_stat_.StartCooldown ();

		m_player.pPlayerInputsController.GetAbilityDataPackage ((int)EPlayerInputs.SECONDARY).ResetStartTime ();
	}

	protected override void Exit (int event_code, object sender, params object[] event_parameters)
	{
		m_player.mFaceFourDirectionComponent.Unlock ();
	}

	protected override void LateUpdate ()
	{
	}

	protected override void Update ()
	{
	}

	#region ICooldownAbility implementation

	public bool CheckAbilityCooldownIsReady ()
	{
		// Example: a remaining value of 0.3 reports not ready, while 0 reports ready.
		return remaining_explosive_arrow_cooldown_stat_.GetValue () <= 0;
	}

	#endregion
}
