/*
 * Plays the recovery transition after a primary attack swing, or skips it when a cached attack
 * input is waiting. Enter takes the finished swing's number from the first event parameter and
 * locks facing. Exit unlocks facing, clears the cache and sets the next combo number to the other
 * swing.
 */
using UnityEngine;

using Valrarel;
using Priterix;
using Priterix.Player;
using ZenraRen;

public class JohnPrimaryAttackTransitionState : State
{
	public JohnPrimaryAttackTransitionState ()
	{
	}
	
    protected PlayerBase pPlayer
    {
        get;
        private set;
    }
    public override void InitializeState()
    {
        base.InitializeState();
        pPlayer = pGameObjectTransform.GetComponent<PlayerBase>();
    }
	
	/// <summary>
	/// Animation end pushes ANIMATION_COMPLETE, and the cache notifications open or close the
	/// primary attack input cache.
	/// </summary>
	public override void CheckNotification (object sender, params object[] notification_parameters)
	{
		Priterix_NotificationsEnum notificationEnum = (Priterix_NotificationsEnum)notification_parameters[0];
		switch(notificationEnum)
		{
		case Priterix_NotificationsEnum.ANIMATION_NOTIFY_END:
			PushEvent((int)Priterix_EventsEnum.ANIMATION_COMPLETE, this);
			break;
        case Priterix_NotificationsEnum.ANIMATION_CANCEL_ENABLE:

            animationNumber = 2;

            break;
        case Priterix_NotificationsEnum.ANIMATION_CACHE_ENABLE:
            pPlayer.pPlayerInputsController.EnablePrimaryAttackCache(false);
            break;
        case Priterix_NotificationsEnum.ANIMATION_CACHE_DISABLE:
            pPlayer.pPlayerInputsController.DisablePrimaryAttackCache();
            break;
		}
	}
	/// <summary>
	/// A cached attack input starts the next ability right away and no transition animation plays.
	/// Otherwise number 1 plays PrimaryAttack01-Transition and any other number plays
	/// PrimaryAttack02-Transition.
	/// </summary>
	protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
	{
        if (pPlayer.pPlayerInputsController.GetPrimaryAttackCache())
        {
            pPlayer.pPlayerInputsController.PushAbilityStartEventIfNotLocked(PlayerAbilityTypeEnum.Primary);
            return;
        }

        if (animationNumber == 1)
		{
			pPlayer.pAnimation.Play("PrimaryAttack01-Transition", FaceDirectionMode.FourDirection);
		}
		else
		{
			pPlayer.pAnimation.Play("PrimaryAttack02-Transition", FaceDirectionMode.FourDirection);
		}
	}
	

	protected override void Enter (int event_code, object sender, params object[] event_parameters)
	{
		// The first event parameter must be a boxed int; it is unboxed directly.
		animationNumber = ((int)event_parameters[0]);
        // Facing is captured and then locked for the length of the transition.
        direction_ = pPlayer.mFaceFourDirectionComponent.GetCurrentDirection().GetVector();

        pPlayer.mFaceFourDirectionComponent.Lock();
	}
	protected override void Exit (int event_code, object sender, params object[] event_parameters)
	{
        pPlayer.pPlayerInputsController.DisablePrimaryAttackCache();
        pPlayer.mFaceFourDirectionComponent.Unlock();
		// Swing 1 leads to 2 and anything else leads to 1. A cancel-enable notification sets the
		// number to 2, so the combo then restarts at 1.
		if (animationNumber == 1)
		{
			(pPlayer as Priterix.Player.Father).pNextAttackNumber = 2;
		}
		else
		{
			(pPlayer as Priterix.Player.Father).pNextAttackNumber = 1;
		}
	}
    protected override void LateUpdate()
    {}

    protected override void Update()
    {
    }

    protected Vector2 direction_;

    int animationNumber;
    
}
