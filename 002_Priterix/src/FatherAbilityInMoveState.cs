/*
 * Drives the shield ability while the player moves. On the first update it turns the player toward
 * the move input, plays the moving-shield animation and switches input to move-based aiming. On
 * each later update it keeps facing the move input and adds speed along it.
 */
using UnityEngine;
using ZenraRen;
using Priterix.Player;
using Priterix.Player.Input;

public class FatherAbilityInMoveState : State {
	/// <summary>
	/// Typed as Father, not PlayerBase, because the shield speed factor is only on Father.
	/// </summary>
	private Father mPlayer;

	public override void InitializeState() {
		base.InitializeState();

		mPlayer = pGameObjectTransform.GetComponent<Father>();
	}

	protected override void Enter(int event_code, object sender, params object[] event_parameters) {
	}

	protected override void Exit(int event_code, object sender, params object[] event_parameters) {
	}

	protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters) {

		mPlayer.SetFaceDirectionToInputMoveDirection();
		mPlayer.pAnimation.Play("ShieldInMove");
		mPlayer.pPlayerInputsController.SetInputState(InputStatesEnum.MoveBased);
	}

	protected override void Update() {
		// Normalizing keeps a zero move input at zero, so no speed is added while the stick is
		// idle.
		Vector2 faceDirection = mPlayer.pPlayerInputsController.pInputMoveDirection.normalized;


		mPlayer.SetFaceDirectionToInputMoveDirection();
		// Example: a factor of 0.5 and a move speed of 6 add 3 units along the input direction.
		mPlayer.pMovementComponent.AddSpeed(mPlayer.pShieldMoveSpeedFactor * mPlayer.GetMoveSpeed() * faceDirection, timescale_applied: false);
	}

	protected override void LateUpdate() {	
	}

	public override void CheckNotification(object sender, params object[] notification_parameters) {
	}
}
