using ZenraRen;
using Valrarel.Data;
using UnityEngine;
using Priterix;
using Priterix.Animation;
using Priterix.Effect;
using Priterix.Player;
using Priterix.Utilities;

/// <summary>
/// Abstract class of a state that performs a basic attack of the player that involves throwing (like 'ThrowBallOfLight') with some movemnt momentum after the end of the throw.
/// </summary>
public abstract class PlayerAttackThrowState : ThrowState {
	private float additive_move_speed_;
	private Vector2 throw_direction_;

	/// <summary>
	/// Reference property to PlayerBase object
	/// </summary>
	protected PlayerBase player {
		get;
		private set;
	}

	/// <summary>
	/// Abstract property that returns a factor representing by who amount the current move speed can be changed during the basic attack activation.
	/// </summary>
	protected abstract float pMoveSpeedChangeFactor {
		get;
	}
	
	/// <summary>
	/// Abstract property that returns a starting speed of the additive move to be added after the basic attack activation.
	/// </summary>
	protected abstract float pAdditiveMoveStartSpeed {
		get;
	}

	/// <summary>
	/// Abstract property that returns a stop acceleration of the additive move to be added after the basic attack activation.
	/// Is defined as pAdditiveMoveStartSpeed / (time it takes for additive move to gradually reduce to zero).
	/// </summary>
	protected abstract float pAdditiveMoveStopAcceleration {
		get;
	}

	/// <summary>
	/// Overriden property that returns a position of the ThrowableProjectile.
	/// </summary>
	protected override Vector2 pPosition {
		get {
			return player.pTransform.TransformPoint(pThrow.pOffset.GetOffset(player.mFaceFourDirectionComponent.GetDirection4()));
		}
	}

	/// <summary>
	/// Overriden property that returns the throw direction of the ThrowableProjectile.
	/// </summary>
	protected override Vector2 pThrowDirection {
		get {
			return throw_direction_;
		}
	}

	#region Implemented abstract members of State
	public override void InitializeState ()
	{
		base.InitializeState ();
		player = pGameObjectTransform.GetComponent<PlayerBase>();
	}
	
	protected override void Enter (int event_code, object sender, params object[] event_parameters)
	{
		player.mPlayerGroundCursorArrow.Lock();
		Vector2 throw_target = 7f * player.pPlayerInputsController.pWeaponAimDirection.normalized;
		throw_direction_ = (((Vector2)player.pTransform.position + throw_target - pPosition)).normalized;
		base.Enter(event_code, sender, event_parameters);
	}
	
	protected override void Exit (int event_code, object sender, params object[] event_parameters)
	{
		player.mPlayerGroundCursorArrow.Unlock();
		base.Exit (event_code, sender, event_parameters);
	}
	
	protected override void BeforeFirstUpdate (int event_code, object sender, params object[] event_parameters)
	{
		additive_move_speed_ = pAdditiveMoveStartSpeed;
		base.BeforeFirstUpdate(event_code, sender, event_parameters);
	}
	
	protected override void Update () {
		//Compute additive move
		additive_move_speed_ = Mathf.Max(0f, additive_move_speed_ - pAdditiveMoveStopAcceleration * Time.pPlayer.pDeltaTime);
		Vector2 additive_move = additive_move_speed_ * player.pPlayerInputsController.pWeaponAimDirection.normalized + pMoveSpeedChangeFactor * player.GetMoveSpeed() * player.pPlayerInputsController.pInputMoveDirection.normalized;
		player.pMovementComponent.AddSpeed(additive_move);
		
		base.Update();
	}
	#endregion
}
