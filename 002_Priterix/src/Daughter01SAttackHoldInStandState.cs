/*
 * Plays the "SAttackHoldInStand" animation on the owning player and otherwise does nothing:
 * InitializeState caches the PlayerBase found on pGameObjectTransform, and BeforeFirstUpdate uses
 * it.
 */
using UnityEngine;

using ZenraRen;
using Valrarel;
using Valrarel.Data;
using Priterix;
using Priterix.Player;
using Priterix.Effect;

public class Daughter01SAttackHoldInStandState : State
{
	Priterix.Player.PlayerBase player_;

	public Daughter01SAttackHoldInStandState ()
	{
	}

	public override void InitializeState ()
	{
		base.InitializeState ();

		// GetComponent yields null when no PlayerBase is attached, which would surface as a
		// NullReferenceException in BeforeFirstUpdate.
		player_ = pGameObjectTransform.GetComponent<Priterix.Player.PlayerBase> ();
	}

	protected override void Enter (int event_code, object sender, params object[] event_parameters)
	{
	}

	protected override void Exit (int event_code, object sender, params object[] event_parameters)
	{
	}

	protected override void BeforeFirstUpdate (int event_code, object sender, params object[] event_parameters)
	{		
		player_.pAnimation.Play ("SAttackHoldInStand");
	}

	protected override void Update ()
	{
	}

	protected override void LateUpdate ()
	{
	}

	#region ICallback implementation
	public override void CheckNotification (object sender, params object[] notification_parameters)
	{
	}
	#endregion
}
