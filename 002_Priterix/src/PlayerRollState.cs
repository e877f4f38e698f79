/*
 * Dodge-roll state. On entry it disables pushing and resets the roll clock. The first update takes
 * the roll direction from input, faces it, plays Evade and locks facing. Each update adds velocity
 * from the slope of move_curve_, and while a break window is open it hits nearby destructibles
 * with effectPackage_. Animation notifications close the effect-cancel window, open and close the
 * break window, and at the cache point either chain into a primary attack or end the roll.
 */
using ZenraRen;
using UnityEngine;
using Priterix;
using Priterix.Animation;
using Priterix.Effect;
using Priterix.Objects;
using Priterix.Player;
using Priterix.Utilities;
using Valrarel.Data;

public class PlayerRollState : State {
	private const float rollStopAcc = 5.5f * 6;

	[ExposeField]
	private AnimationCurve move_curve_;

	protected PlayerBase mPlayer;
	protected bool break_obstacles_;
	/// <summary>
	/// Set true by Enter and cleared by the PLAYER_MID_ROLL notification; CheckToApply reads it to
	/// decide whether roll-cancellable effects are blocked.
	/// </summary>
	protected bool is_in_state_;
	private Vector2 roll_direction_;
	private float roll_speed_;
	private float time_;

	[ExposeField]
	protected EffectAssetPackage effectPackage_;
	
	#region implemented abstract members of State

	public PlayerRollState ()
	{
	}

	public override void InitializeState ()
	{
		base.InitializeState ();
		mPlayer = pGameObjectTransform.GetComponent<PlayerBase>();
		// Registered once for the player's lifetime, so this check runs for IRollCanCancelEffect
		// effects in every state, and is_in_state_ is what limits it to the roll.
		mPlayer.pMainEffectReceiver.RegisterEffectApplyCondition(typeof(IRollCanCancelEffect), CheckToApply);
		roll_direction_ = Vector2.zero;
	}

	public bool CheckToApply(IEffect effect) {
		// Blocks an effect only when the early roll window is active and the effect reports that a
		// roll can cancel it; in every other case the effect applies.
		if(is_in_state_ && (effect as IRollCanCancelEffect).CanRollCancelEffect()) {
			return false;	
		}
		return true;
	}

	protected override void Enter (int event_code, object sender, params object[] event_parameters)
	{
		is_in_state_ = true;
		break_obstacles_ = false;
		mPlayer.pPushComponent.pIsPushEnabled = false;
		time_ = 0;
	}
	
	protected override void Exit (int event_code, object sender, params object[] event_parameters)
	{
		mPlayer.pPushComponent.pIsPushEnabled = true;
		mPlayer.mFaceFourDirectionComponent.Unlock();
	}
	
	protected override void BeforeFirstUpdate (int event_code, object sender, params object[] event_parameters)
	{
		roll_direction_ = mPlayer.pPlayerInputsController.pRollDirection.normalized;
		mPlayer.mFaceFourDirectionComponent.SetDirection(roll_direction_);
		roll_speed_ = mPlayer.GetRollStartSpeed();
		
		mPlayer.pAnimation.Play("Evade");
		mPlayer.mFaceFourDirectionComponent.Lock();
		PlayAdditionalAnimationIfApplicable();
	}
	
	protected override void Update ()
	{
		if(Time.pPlayer.pDeltaTime > 0) {
			float start_speed = move_curve_.Evaluate(time_);
			time_ += Time.pPlayer.pDeltaTime;
			float end_speed = move_curve_.Evaluate(time_);
			// Frames with zero delta time are skipped, which avoids dividing by zero and keeps the
			// curve clock still. The curve's change over the frame is divided by the frame time
			// and scaled by 5.5. Example: a rise from 0.10 to 0.14 over 0.02 s adds 0.04*5.5/0.02
			// = 11 along the roll direction.
			mPlayer.pMovementComponent.AddSpeed((end_speed - start_speed) * roll_direction_ * 5.5f / Time.pPlayer.pDeltaTime);
		}
		if(break_obstacles_) {
			// Checks a 0.5-radius circle on the OtherHitable layer every frame of the window, so
			// an object that stays in range is hit again each frame. Only colliders carrying both
			// a Destructible and an EffectReceiver take the effect, applied with a constant stat
			// of 1 and a direction from the player to the object.
			Collider2D[] collisions = Physics2D.OverlapCircleAll(mPlayer.transform.position, 0.5f, 1<<LayerMask.NameToLayer("OtherHitable"));
			for(int i = 0; i < collisions.Length; ++i) {
				if(collisions[i].GetComponent<Destructible>() == null) {
					continue;
				}
				EffectReceiver am = collisions[i].GetComponent<EffectReceiver>();
				if(am != null) {
					EffectAdapterDelegate effect_adapter_callback = EffectUtility.CommonEffectAdapter(mPlayer, null, new ConstStat(1f), (Vector2)collisions[i].transform.position - (Vector2)mPlayer.transform.position, 0f);
					am.ApplyEffectPackage(effectPackage_, effect_adapter_callback);
				}
			}
		}
	}
	
	protected override void LateUpdate ()
	{
	}
	
	public override void CheckNotification (object sender, params object[] notification_parameters)
	{
		Priterix_NotificationsEnum notification = (Priterix_NotificationsEnum)(int)notification_parameters[0];
		if(notification == Priterix_NotificationsEnum.PLAYER_MID_ROLL) {
			is_in_state_ = false;
		}
		if(notification == Priterix_NotificationsEnum.PLAYER_ROLL_BREAK_DESTRUCTIBLES_START) {
			break_obstacles_ = true;
		}
		if(notification == Priterix_NotificationsEnum.PLAYER_ROLL_BREAK_DESTRUCTIBLES_END) {
			break_obstacles_ = false;
		}
		if(notification == Priterix_NotificationsEnum.ANIMATION_CACHE_ENABLE) {
			// If the primary attack input is held at the cache point, the roll chains into the
			// event from GetPrimaryAttackEventToPush; otherwise ANIMATION_END is pushed.
			if(mPlayer.pPlayerInputsController.isPrimaryAttackInSense) {
				PushEvent(GetPrimaryAttackEventToPush(), this);
			}
			else {
				PushEvent((int)Priterix_EventsEnum.ANIMATION_END, this);
			}
		}
	}

	/// <summary>
	/// Subclasses may return a different attack event to chain into from a roll.
	/// </summary>
	protected virtual int GetPrimaryAttackEventToPush() {
		return (int)Priterix_EventsEnum.Player_PrimaryAttack1;
	}

	protected virtual void PlayAdditionalAnimationIfApplicable() {
	}
	#endregion
}
