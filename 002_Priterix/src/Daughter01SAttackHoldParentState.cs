/*
 * Holds a state that would play the weapon's hold animation on an exposed Animator, but its Enter
 * throws on every entry.
 */
using System;
using UnityEngine;

using ZenraRen;
using Valrarel;
using Priterix;
using Priterix.Player;
using Priterix.Player.Input;
using Valrarel.Data;

public class Daughter01SAttackHoldParentState: State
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
		// Every call throws, so a transition into this state stops with an exception and nothing
		// after this line runs.
		throw new Exception ("This state should be deprecated.");
	}

	protected override void Exit (int event_code, object sender, params object[] event_parameters)
	{
	}

	protected override void BeforeFirstUpdate (int event_code, object sender, params object[] event_parameters)
	{
		// weapon_animator_ comes from the exposed field, not from m_player, and must be assigned
		// for this call to work.
		weapon_animator_.Play (PlayerAnimationStates.Linda.sSAttackRangeWeaponHold);
	}

	protected override void Update ()
	{
	}

	protected override void LateUpdate ()
	{
	}

	public override void CheckNotification (object sender, params object[] notification_parameters)
	{
	}
}
