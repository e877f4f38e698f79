/*
 * Sprint movement state. On the first update it faces the move input, starts the MoveSheathed
 * animation, raises the started-moving event and switches input to move mode. Each update pushes
 * the player at sprint speed along the normalized input direction. Exit raises the stopped-moving
 * event and resets animation speed to 1.
 */
using ZenraRen;
using UnityEngine;
using Priterix.Player;
using Priterix.Player.Input;

public class PlayerMoveSheathedState : State {
	#region Implemented abstract members of State
	protected PlayerBase player;
	public override void InitializeState ()
	{
		base.InitializeState ();
		player = pGameObjectTransform.GetComponent<PlayerBase>();
	}
	
	protected override void Enter (int event_code, object sender, params object[] event_parameters)
	{
	}
	
	protected override void Exit (int event_code, object sender, params object[] event_parameters)
	{
		player.RaiseOnStoppedMoving();
		player.pAnimation.SetAnimationSpeed(1);
	}
	
	protected override void BeforeFirstUpdate (int event_code, object sender, params object[] event_parameters)
	{
		player.SetFaceDirectionToInputMoveDirection();
		player.pAnimation.Play("MoveSheathed");
		player.RaiseOnStartedMoving();
		player.pPlayerInputsController.SetInputState(InputStatesEnum.MoveBased);
	}
	
	protected override void Update ()
	{
		Vector2 moveDirection = player.pPlayerInputsController.pInputMoveDirection.normalized;
		player.SetFaceDirectionToInputMoveDirection();
		
		player.pMovementComponent.AddSpeed(player.GetSprintSpeed() * moveDirection);
		// Animation speed is the larger absolute component of the unit direction, never below 0.8.
		// Example: a diagonal (0.707, 0.707) gives 0.8, and a straight (1, 0) gives 1.
		player.pAnimation.SetAnimationSpeed(Mathf.Max(Mathf.Abs(moveDirection.normalized.x), Mathf.Abs(moveDirection.normalized.y), 0.8f));
	}
	
	protected override void LateUpdate ()
	{
	}
	
	public override void CheckNotification (object sender, params object[] notification_parameters)
	{
	}
	#endregion
}
