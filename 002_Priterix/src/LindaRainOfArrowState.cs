/*
 * Runs Linda's rain-of-arrows ability. Enter reports the ability as used, starts its cooldown and
 * resets the input package's start time. BeforeFirstUpdate locks facing, picks the target point
 * and plays the animation, and the arrows fire only when the animation sends ANIMATION_SHOOT. Exit
 * unlocks facing.
 */
using UnityEngine;

using ZenraRen;
using Valrarel;
using Priterix;
using Priterix.Player;
using Priterix.Player.Input;
using Priterix.Enemy;
using UnityEngine.UI;

public class LindaRainOfArrowState: State, ICooldownAbility
{
	Priterix.Player.Linda pPlayer;
	Vector2 target_pos_;

	RangeWeaponComponent pRangeWeapon { get { return pPlayer.pSAttackRangeWeapon; } }

	[ExposeField]
	public RemainingCooldownStatAsset remaining_roa_cooldown_stat_;

	public override void InitializeState ()
	{
		base.InitializeState ();

		pPlayer = this.pGameObjectTransform.GetComponent<Priterix.Player.Linda> ();
		// Makes the cooldown available at initialization, before any Enter calls StartCooldown.
		remaining_roa_cooldown_stat_.ForceMakeAvailable ();
	}

	#region ICallback implementation

	public override void CheckNotification (object sender, params object[] notification_parameters)
	{
		// Expects the first parameter to be a boxed int; an empty array or another type throws
		// here.
		Priterix_NotificationsEnum notification = (Priterix_NotificationsEnum)(int)notification_parameters [0];

		if (notification == Priterix_NotificationsEnum.ANIMATION_SHOOT) {
			pRangeWeapon.ShootFromSkyOnTarget (pPlayer, target_pos_, null);
		}
	}

	#endregion

	protected override void BeforeFirstUpdate (int event_code, object sender, params object[] event_parameters)
	{
		pPlayer.mFaceFourDirectionComponent.Lock ();

		if (pPlayer.pPlayerInputsController.pJoystickBased) {
			// With a joystick, the target is the marker position that the joystick adjustment
			// state moves; with a mouse, it is the cursor converted to world space.
			target_pos_ = pPlayer.pSecondaryAbilityTargetMarker.transform.position;
		} else {
			target_pos_ = Priterix.CameraManager.CameraManagerComponent.sSingleton.ScreenToWorldPoint (Input.mousePosition);
		}

		pPlayer.pAnimation.Play (PlayerAnimationStates.Linda.RainOfArrow, FaceDirectionMode.None);
	}

	protected override void Enter (int event_code, object sender, params object[] event_parameters)
	{
		pPlayer.AbilityUsed (PlayerAbilityEnum.Linda_RainOfArrow);

		remaining_roa_cooldown_stat_.StartCooldown ();

		pPlayer.pPlayerInputsController.GetAbilityDataPackage ((int)EPlayerInputs.ROA).ResetStartTime ();
	}

	protected override void Exit (int event_code, object sender, params object[] event_parameters)
	{
		pPlayer.mFaceFourDirectionComponent.Unlock ();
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
		// Ready once the remaining value reaches zero: 1.5 is not ready, while 0 or a negative
		// value is.
		return remaining_roa_cooldown_stat_.GetValue () <= 0;
	}

	#endregion
}
