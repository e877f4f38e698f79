/*
 * Walking state with the same flow as the sprint state, but moving at GetMoveSpeed. The animation
 * name and facing mode come from virtual methods, which default to Move and ComponentMode. Exit
 * raises the stopped-moving event and restores animation speed 1.
 */
using ZenraRen;
using UnityEngine;
using Priterix;
using Priterix.Player;
using Priterix.Player.Input;

public class PlayerMoveState : State {

	#region Implemented abstract members of State
	protected PlayerBase player_;
	public override void InitializeState ()
	{
		base.InitializeState ();
		player_ = pGameObjectTransform.GetComponent<PlayerBase>();
	}
	
	protected override void Exit (int event_code, object sender, params object[] event_parameters)
	{
		player_.RaiseOnStoppedMoving();
		player_.pAnimation.SetAnimationSpeed(1);
	}
	
	protected override void BeforeFirstUpdate (int event_code, object sender, params object[] event_parameters)
	{
		player_.SetFaceDirectionToInputMoveDirection();
		player_.pAnimation.Play(GetAnimationStateName(), GetAnimationFaceDirectionMode());
		player_.RaiseOnStartedMoving();
		player_.pPlayerInputsController.SetInputState(InputStatesEnum.MoveBased);
	}

	/// <summary>
	/// Subclasses override this to play a different clip while keeping the movement logic.
	/// </summary>
	protected virtual string GetAnimationStateName() {
		return "Move";
	}

	protected virtual FaceDirectionMode GetAnimationFaceDirectionMode() {
		return FaceDirectionMode.ComponentMode;
	}
	
	protected override void Update ()
	{
		Vector2 moveDirection = player_.pPlayerInputsController.pInputMoveDirection.normalized;
		player_.SetFaceDirectionToInputMoveDirection();
		// A zero input normalizes to a zero vector, so no speed is added that frame and the
		// animation speed falls to the 0.8 floor.
		player_.pMovementComponent.AddSpeed(player_.GetMoveSpeed() * moveDirection);
		player_.pAnimation.SetAnimationSpeed(Mathf.Max(Mathf.Abs(moveDirection.normalized.x), Mathf.Abs(moveDirection.normalized.y), 0.8f));
	}
	#endregion

}
