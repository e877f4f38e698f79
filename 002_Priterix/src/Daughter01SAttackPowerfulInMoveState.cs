/*
 * Plays the "SAttackPowerfulInMove" animation once. On every Update it adds movement speed along
 * the player's input direction, scaled by secondaryAttackMoveSpeedFactor and GetMoveSpeed.
 */
using UnityEngine;

using ZenraRen;
using Valrarel;
using Priterix;
using Priterix.Player;
using Priterix.Player.Input;
using UnityEngine.UI;

public class Daughter01SAttackPowerfulInMoveState : State
{
	Priterix.Player.Linda player_;

	public override void InitializeState ()
	{
		base.InitializeState ();

		player_ = pGameObjectTransform.GetComponent<Priterix.Player.Linda> ();
	}

	protected override void Enter (int event_code, object sender, params object[] event_parameters)
	{
	}

	protected override void Exit (int event_code, object sender, params object[] event_parameters)
	{
	}

	protected override void BeforeFirstUpdate (int event_code, object sender, params object[] event_parameters)
	{		
		player_.pAnimation.Play ("SAttackPowerfulInMove");
	}

	protected override void Update ()
	{
		// Example: factor 0.5, move speed 4 and input (1,1) normalize to about (0.71,0.71), giving
		// about (1.41,1.41); no input normalizes to zero and adds nothing.
		player_.pMovementComponent.AddSpeed (player_.secondaryAttackMoveSpeedFactor * player_.GetMoveSpeed () * player_.pPlayerInputsController.pInputMoveDirection.normalized, false);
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
