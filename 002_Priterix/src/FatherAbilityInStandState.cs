/*
 * Drives the shield ability while the player stands still. On the first update it faces the aim
 * direction, plays the standing-shield animation and switches input to aim-based. Each update
 * after that re-applies the aim facing.
 */
using UnityEngine;
using ZenraRen;
using Priterix.Player;
using Priterix.Player.Input;

public class FatherAbilityInStandState : State {
	private PlayerBase mPlayer;

	public override void InitializeState() {
		base.InitializeState();

		// Only PlayerBase members are used, so any player type can run this state.
		mPlayer = pGameObjectTransform.GetComponent<PlayerBase>();
	}

	protected override void Enter(int event_code, object sender, params object[] event_parameters) {
	}

	protected override void Exit(int event_code, object sender, params object[] event_parameters) {
	}

	protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters) {
		mPlayer.SetFaceDirectionToAimDirection();
		mPlayer.pAnimation.Play("ShieldInStand");
		mPlayer.pPlayerInputsController.SetInputState(InputStatesEnum.AimBased);
	}

	protected override void Update() {
		mPlayer.SetFaceDirectionToAimDirection();
	}

	protected override void LateUpdate() {	
	}

	public override void CheckNotification(object sender, params object[] notification_parameters) {
	}
}
