/*
 * Configures the generic PlayerAttackShootState for Linda's secondary shot. Its overrides supply
 * the secondary range weapon, range factor, damage stat and push speed from the player, halve
 * movement speed and start with aiming enabled. BeforeFirstUpdate starts the player and weapon
 * shoot animations and records the start time before handing over to the base class.
 */
using UnityEngine;

using ZenraRen;
using Valrarel;
using Priterix;
using Priterix.Player;
using Priterix.Effect;
using Priterix.Player.Input;
using UnityEngine.Assertions;
using Valrarel.Data;

public class Daughter01SAttackShootState: PlayerAttackShootState
{
	[ExposeField]
	protected Animator weapon_animator_;

	protected override RangeWeaponComponent pRangeWeapon {
		get {
			// The as-cast yields null if pPlayer is not a Linda, which would throw here.
			return (pPlayer as Linda).pSAttackRangeWeapon;
		}
	}

	protected override float pRangeFactor {
		get {
			return pPlayer.GetSecondaryAttackRangeFactor ();
		}
	}

	protected override float pMoveSpeedChangeFactor {
		get {
			return 0.5f;
		}
	}

	protected override bool pAimEnabledInitial {
		get { 
			return true;
		}
	}

	protected override IStat pDamageStat {
		get { 
			return pPlayer.GetSecondaryAttackDamageStat ();
		}
	}

	protected override float pPushSpeed {
		get { 
			return pPlayer.GetSecondaryAttackPushSpeed ();
		}
	}

	protected override void BeforeFirstUpdate (int event_code, object sender, params object[] event_parameters)
	{
		this.pPlayer.pAnimation.Play ("SAttackShoot");
		weapon_animator_.Play (PlayerAnimationStates.Linda.sSAttackRangeWeaponShoot);

		pPlayer.pLatestSecondaryAttackStartTime = Time.pPlayer.pTime;

		base.BeforeFirstUpdate (event_code, sender, event_parameters);
	}

	#region ICallback implementation

	public override void CheckNotification (object sender, params object[] notification_parameters)
	{
		// Expects the first parameter to be a boxed int; an empty array or another type throws
		// here.
		Priterix_NotificationsEnum notification = (Priterix_NotificationsEnum)(int)notification_parameters [0];

		if (notification == Priterix_NotificationsEnum.ANIMATION_AIM_DISABLE) {
			// An animation notification turns aiming off partway through the shot.
			SetAimEnabled (false);
		} else if (notification == Priterix_NotificationsEnum.ANIMATION_SHOOT) {
		}
	}

	#endregion

	protected override DamageDoneDelegate GetDamageDoneCallback ()
	{
		return null;
	}

	/// <summary>
	/// Empty and without a base call, so none of the base class's per-frame Update logic runs in
	/// this state.
	/// </summary>
	protected override void Update ()
	{		
	}
}
