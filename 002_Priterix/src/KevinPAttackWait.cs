/*
 * A waiting state between primary attacks that acts only in Update, where it compares the time
 * since the last primary attack started against the player's delay between primary attacks. Its
 * other state callbacks are empty.
 */
using UnityEngine;
using ZenraRen;
using Priterix.Player;

public class KevinPAttackWait : State {

	private PlayerBase pPlayer;

	#region Constructors/Destructors

	public KevinPAttackWait()
		: base () {
	}

	#endregion

	public override void InitializeState()
	{
		pPlayer = pGameObjectTransform.GetComponent<PlayerBase>();
		base.InitializeState();
	}

	public override void CheckNotification(object sender, params object[] notification_parameters)
	{
	}

	protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
	{
	}

	protected override void Enter(int event_code, object sender, params object[] event_parameters) {
	}

	protected override void Exit(int event_code, object sender, params object[] event_parameters)
	{
	}

	protected override void LateUpdate()
	{
	}

	protected override void Update()
	{
        // sets Attack back to 1 if player stops attacking for some time
		if (pPlayer.pPlayerInputsController.isPrimaryAttackInSense == false && (Time.pPlayer.pTime - pPlayer.pLatestPrimaryAttackStartTime) >= pPlayer.GetDelayBetweenPrimaryAttacks() / 1.5F) {
            // With the attack input released, event 89 fires after two thirds of the delay, for
            // example 0.6 s of a 0.9 s delay. The return skips the second check for that call.
            PushEvent(89, null);
            return;
		}
		// Otherwise event 83 fires once the full delay has passed, whether or not the input is
		// held. It is pushed on every Update call that meets the condition.
		if ((Time.pPlayer.pTime - pPlayer.pLatestPrimaryAttackStartTime) >= pPlayer.GetDelayBetweenPrimaryAttacks()) {
            PushEvent(83, null);
		}
	}

}
