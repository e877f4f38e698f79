/*
 * Idle stand state with the weapon sheathed. It faces the aim direction, plays the sheathed stand
 * animation and keeps input aim-based.
 */
using UnityEngine;
using ZenraRen;
using Priterix.Player;

public class PlayerStandSheathedState : State {
	private PlayerBase player;

	public 	override void InitializeState() {
		base.InitializeState();

		player = pGameObjectTransform.GetComponent<PlayerBase>();
	}
	
	protected override void Enter(int event_code, object sender, params object[] event_parameters) {
		// The input manager pushes a start event only when the button goes from released to
		// pressed. A button held while entering this state would otherwise start no attack, so the
		// start is pushed again here.
		if (player.pPlayerInputsController.isPrimaryAttackInSense)
			player.pPlayerInputsController.PushAbilityStartEventIfNotLocked(Priterix.Player.PlayerAbilityTypeEnum.Primary);
	}

	protected override void Exit(int event_code, object sender, params object[] event_parameters) {
	}

	protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters) {
		// Switching input state also refreshes move and aim directions at once, so the facing set
		// next uses current input.
		player.pPlayerInputsController.SetInputState(Priterix.Player.Input.InputStatesEnum.AimBased);
		player.SetFaceDirectionToAimDirection();
		player.pAnimation.Play("StandSheathed");
	}

	protected override void Update() {
		player.SetFaceDirectionToAimDirection();
	}

	protected override void LateUpdate() {
	}

	public override void CheckNotification(object sender, params object[] notification_parameters) {
	}
}
