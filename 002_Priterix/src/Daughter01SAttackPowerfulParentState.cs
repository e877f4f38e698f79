/*
 * Plays the weapon's powerful animation on an exposed Animator. While the secondary attack input
 * is no longer sensed, it pushes the LINDA_WEAPON_SEC_SHOOTING event so the state machine can move
 * on to shooting.
 */
using UnityEngine;

using ZenraRen;
using Valrarel;
using Priterix;
using Priterix.Player;
using Priterix.Player.Input;

public class Daughter01SAttackPowerfulParentState: State
{
	[ExposeField]
	Animator weapon_animator_;

	Priterix.Player.Linda m_player;

	public override void InitializeState ()
	{
		base.InitializeState ();

		m_player = this.pGameObjectTransform.GetComponent<Priterix.Player.Linda> ();
	}

	protected override void Enter (int event_code, object sender, params object[] event_parameters)
	{
	}

	protected override void Exit (int event_code, object sender, params object[] event_parameters)
	{
	}

	protected override void BeforeFirstUpdate (int event_code, object sender, params object[] event_parameters)
	{
		weapon_animator_.Play (PlayerAnimationStates.Linda.sSAttackRangeWeaponPowerful);
	}

	protected override void Update ()
	{
		// Checked each frame, so the event is pushed on every Update after release until a
		// transition leaves this state.
		if (!m_player.pPlayerInputsController.isSecondaryAttackInSense)
			this.PushEvent ((int)Priterix_EventsEnum.LINDA_WEAPON_SEC_SHOOTING, null);
	}

	protected override void LateUpdate ()
	{
	}

	public override void CheckNotification (object sender, params object[] notification_parameters)
	{
	}
}
