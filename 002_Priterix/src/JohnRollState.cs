/*
 * Drives the player's roll. It picks a direction from move input or current facing, moves the
 * player along an animation curve each frame, and can break destructibles during a window marked
 * by animation notifications. While active, it registers a condition that blocks roll-cancelable
 * effects until the mid-roll notification, and it exposes a cancel window through CheckCanCancel.
 * At the animation end it pushes RollAttack when the primary attack input is held, or
 * ANIMATION_END otherwise.
 */
using UnityEngine;

using Valrarel;
using Priterix;
using Priterix.Player;
using Priterix.Objects;
using Priterix.Effect;
using Priterix.Utilities;
using ZenraRen;
using Valrarel.Data;

public class JohnRollState : State, ICancelableState
{
	public JohnRollState ()
	{
	}
	
    private Priterix.Player.PlayerBase mPlayer;
	private bool break_obstacles_;
	public override void InitializeState ()
	{
		base.InitializeState();
        mPlayer = pGameObjectTransform.GetComponent<Priterix.Player.PlayerBase>();
		mPlayer.pMainEffectReceiver.RegisterEffectApplyCondition(typeof(IRollCanCancelEffect), CheckToApply); 
		roll_direction_ = Vector2.zero;
	}
	
	/// <summary>
	/// An effect is blocked only while is_in_state_ is true and the effect reports it can be
	/// roll-cancelled. is_in_state_ is set in Enter and cleared at the mid-roll notification.
	/// </summary>
	public bool CheckToApply(IEffect effect)
	{
		return !is_in_state_ || !(effect as IRollCanCancelEffect).CanRollCancelEffect();
	}
	
	[ExposeFieldAttribute]
    AnimationCurve move_curve_;
	
	private bool is_in_state_;
	Vector2 roll_direction_;
	float roll_speed_;
	float time_;
    private const float rollStopAcc = 33f;
    private bool can_cancel;

    [ExposeFieldAttribute]
    EffectAssetPackage effectPackage_;

    /// <summary>
    /// Pushing is disabled for the roll and restored in Exit. The curve time restarts at 0.
    /// </summary>
    protected override void Enter(int event_code, object sender, params object[] event_parameters)
	{
		is_in_state_ = true;
		break_obstacles_ = false;
        mPlayer.pPushComponent.pIsPushEnabled = false;
		time_ = 0f;
        can_cancel = false;
	}
    protected override void Exit(int event_code, object sender, params object[] event_parameters)
	{
        mPlayer.pPushComponent.pIsPushEnabled = true;
        mPlayer.mFaceFourDirectionComponent.Unlock();
    }
	/// <summary>
	/// Input direction wins when the move axis is active. Otherwise the four-way facing gives a
	/// unit vector; for example, Left gives (-1, 0). Facing is locked after the direction is set,
	/// so it stays fixed during the roll.
	/// </summary>
	protected override void BeforeFirstUpdate (int event_code, object sender, params object[] event_parameters)
	{
		if (mPlayer.pPlayerInputsController.IsMoveAxisInSense)
		{
			roll_direction_ = mPlayer.pPlayerInputsController.pInputMoveDirection.normalized;
			mPlayer.mFaceFourDirectionComponent.SetDirection(roll_direction_);
		}
		else
		{
			switch (mPlayer.mFaceFourDirectionComponent.GetDirection4())
			{
			case DirectionEnum.Up:
				roll_direction_.Set(0f, 1f);
				break;
			case DirectionEnum.Down:
				roll_direction_.Set(0f, -1f);
				break;
			case DirectionEnum.Left:
				roll_direction_.Set(-1f, 0f);
				break;
			case DirectionEnum.Right:
				roll_direction_.Set(1f, 0f);
				break;
			}
		}
		
		roll_speed_ = mPlayer.GetRollStartSpeed();
		if (mPlayer.pSprintEnabled)
		{
			mPlayer.pAnimation.Play("EvadeSheathed");
		}
		else
		{
			mPlayer.pAnimation.Play("Evade");
		}
        mPlayer.mFaceFourDirectionComponent.Lock();
    }
	
	protected override void Update ()
	{
        if (break_obstacles_)
        {
            // Within 0.6 units on the OtherHitable layer, only colliders with both a Destructible
            // and an EffectReceiver get the effect package, aimed from player to object.
            Collider2D[] results = Physics2D.OverlapCircleAll(mPlayer.transform.position, 0.6f, 1 << LayerMask.NameToLayer("OtherHitable"));
            for (int i = 0; i < results.Length; i++)
            {
                if (results[i].GetComponent<Destructible>() == null)
                {
                    continue;
                }
                EffectReceiver effect_receiver = results[i].GetComponent<EffectReceiver>();
                if (effect_receiver != null)
                {
                    EffectAdapterDelegate effect_adapter = EffectUtility.CommonEffectAdapter(mPlayer, null, new ConstStat(1f), 
                   (effect_receiver.transform.position - mPlayer.transform.position), 0,
                   null);
                    effect_receiver.ApplyEffectPackage(effectPackage_, effect_adapter);
                }
            }
        }
        // Skipped when delta time is zero, which avoids dividing by zero and keeps curve time
        // still. The speed makes this frame's travel equal the curve's change times 5.5. For
        // example, a curve going from 0.2 to 0.3 over 0.02 s gives 0.1 × 5.5 / 0.02 = 27.5 units
        // per second along the roll direction.
        if (Time.pPlayer.pDeltaTime > 0f)
        {
            float value1 = move_curve_.Evaluate(time_);
            time_ += Time.pPlayer.pDeltaTime;
            float value2 = move_curve_.Evaluate(time_);
            mPlayer.pMovementComponent.AddSpeed(((value2 - value1) * roll_direction_ * 5.5f) / Time.pPlayer.pDeltaTime);
            
        }
	}
	
	protected override void LateUpdate ()
	{}
	
	public override void CheckNotification (object sender, params object[] notification_parameters)
	{
		if (notification_parameters.Length == 0)
        {
            return;
        }
		Priterix_NotificationsEnum notificationEnum = (Priterix_NotificationsEnum)notification_parameters[0];

        // These two notifications bound the destructible-breaking window checked in Update.
        if (notificationEnum == Priterix_NotificationsEnum.PLAYER_ROLL_BREAK_DESTRUCTIBLES_START)
        {
            break_obstacles_ = true;
        }
        if (notificationEnum == Priterix_NotificationsEnum.PLAYER_ROLL_BREAK_DESTRUCTIBLES_END)
        {
            break_obstacles_ = false;
        }
		switch(notificationEnum)
		{
		// When the cancel window opens, a cached primary attack starts immediately.
		case Priterix_NotificationsEnum.ANIMATION_CANCEL_ENABLE:
            can_cancel = true;
            if (mPlayer.pPlayerInputsController.GetPrimaryAttackCache())
            {
                mPlayer.pPlayerInputsController.PushAbilityStartEventIfNotLocked(PlayerAbilityTypeEnum.Primary);
            }
			break;
            case Priterix_NotificationsEnum.ANIMATION_CANCEL_DISABLE:
                can_cancel = false;
                break;
            case Priterix_NotificationsEnum.PLAYER_MID_ROLL:
			is_in_state_ = false;
			break;
        case Priterix_NotificationsEnum.ANIMATION_CACHE_ENABLE:
            mPlayer.pPlayerInputsController.EnablePrimaryAttackCache(true);
            break;
        case Priterix_NotificationsEnum.ANIMATION_CACHE_DISABLE:
            mPlayer.pPlayerInputsController.DisablePrimaryAttackCache();
            break;
		// A held primary attack turns the end of the roll into a roll attack.
		case Priterix_NotificationsEnum.ANIMATION_NOTIFY_END:
            if (mPlayer.pPlayerInputsController.isPrimaryAttackInSense)
            {
                PushEvent((int)Priterix_EventsEnum.RollAttack, this);
            }
            else
            {
				PushEvent((int)Priterix_EventsEnum.ANIMATION_END, this);
			}
			break;
		}
	}

    public bool CheckCanCancel()
    {
        return can_cancel;
    }
}
