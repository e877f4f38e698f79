/*
 * Base for player attack states that fire a ranged weapon. On the first update it captures the
 * face and weapon aim directions, points the facing component and the ground cursor arrow at them,
 * and applies the subclass's initial aim flag. Animation notifications drive the rest: an
 * aim-disable notification locks facing and cursor, and a shoot notification builds an effect
 * adapter from the subclass's damage stat and push speed and fires pRangeWeapon. With joystick
 * input the shot direction is first bent toward the enemy closest to the aim line. Exit unlocks
 * facing and cursor again.
 */
using ZenraRen;
using Valrarel.Data;
using UnityEngine;
using Priterix.Effect;
using Priterix.Player;
using Priterix;
using Priterix.Animation;

public abstract class PlayerAttackShootState : State {

	/// <summary>
	/// Radius of the aim-assist circle cast and also the starting best distance, so an enemy
	/// replaces the first hit only if its centre lies less than this far from the aim line.
	/// </summary>
	private const float aimAssistRadius = 2.0f;

	/// <summary>
	/// This property defines if the aim of the weapon (m_player's) can be changed or not. It's set to true after m_player pressed the fire button and false after the basic attack is done.
	/// </summary>
	private bool m_aimEnabled;
	/// <summary>
	/// Captured normalized once per entry in BeforeFirstUpdate and used to orient the facing
	/// component and cursor arrow.
	/// </summary>
	protected Vector2 face_direction_;
	/// <summary>
	/// Normalized on the first update, but aim assist may overwrite it with the raw, unnormalized
	/// vector from the player to the chosen enemy.
	/// </summary>
	protected Vector2 weapon_direction_;

	/// <summary>
	/// Unexposed property to expose different parameters to the final classes depending on the attack that was player just activated: 
	/// - RangeWeaponComponent required to activate the attack.
	/// - Damage stat and effect adapter required to perform the attack.
	/// - Move speed change factor to apply during the activation of the attack.
	/// </summary>
	protected abstract RangeWeaponComponent pRangeWeapon {
		get;
	}
	/// <summary>
	/// Passed as the third argument of every Shoot call made by this class.
	/// </summary>
	protected abstract float pRangeFactor {
		get;
	}
	protected PlayerBase pPlayer {
		get;
		private set;
	}
	protected abstract float pMoveSpeedChangeFactor {
		get;
	}
	protected abstract IStat pDamageStat {
		get;
	}
	protected abstract float pPushSpeed {
		get;
	}
	/// <summary>
	/// Applied through SetAimEnabled on the first update of each entry; false locks facing and
	/// cursor immediately.
	/// </summary>
	protected abstract bool pAimEnabledInitial {
		get;
	}
	/// <summary>
	/// Called on each shoot notification to supply the damage-done callback for that shot's effect
	/// adapter.
	/// </summary>
	protected abstract DamageDoneDelegate GetDamageDoneCallback();
	protected abstract override void Update ();
	protected Vector2 pFaceDirection {
		get {
			return face_direction_;
		}
	}

	protected Vector2 pWeaponDirection {
		get {
			return weapon_direction_;
		}
	}

	/// <summary>
	/// When false, shots still travel along pWeaponDirection, but the weapon component's own
	/// direction is left unchanged.
	/// </summary>
	[ExposeField]
	protected bool set_weapon_direction_ = true;

	public override void InitializeState ()
	{
		base.InitializeState ();
		// Cached once here; every other method dereferences pPlayer, so the owning object must
		// carry a PlayerBase.
		pPlayer = pGameObjectTransform.GetComponent<PlayerBase>();
	}
	
	#region Implemented abstract members of State
	protected override void Enter (int event_code, object sender, params object[] event_parameters)
	{
		// Switches input handling to aim mode for the duration of the attack.
		pPlayer.pPlayerInputsController.SetInputState(Priterix.Player.Input.InputStatesEnum.AimBased);
	}
	
	protected override void Exit (int event_code, object sender, params object[] event_parameters)
	{
		// Releases any locks set by SetAimEnabled(false), so the next state can turn the player
		// again.
		pPlayer.mFaceFourDirectionComponent.Unlock();
		pPlayer.mPlayerGroundCursorArrow.Unlock();
	}
	
	protected override void BeforeFirstUpdate (int event_code, object sender, params object[] event_parameters)
	{
		face_direction_ = pPlayer.pPlayerInputsController.pInputFaceAimDirection.normalized;
		weapon_direction_ = pPlayer.pPlayerInputsController.pInputWeaponAimDirection.normalized;
		pPlayer.mFaceFourDirectionComponent.SetDirection(pFaceDirection);
		pPlayer.mPlayerGroundCursorArrow.SetDirection(pFaceDirection);
        // If the subclass starts with aim disabled, facing and cursor lock at the direction
        // captured just above.
        SetAimEnabled(pAimEnabledInitial);
	}
	
	public override void CheckNotification (object sender, params object[] notification_parameters)
	{
		// The first notification parameter must be a boxed int; the cast throws if the array is
		// empty or holds another type.
		Priterix_NotificationsEnum notification = (Priterix_NotificationsEnum)(int)notification_parameters[0];
		if(notification == Priterix_NotificationsEnum.ANIMATION_AIM_DISABLE) {
			SetAimEnabled(false);
		}
		else if(notification == Priterix_NotificationsEnum.ANIMATION_SHOOT) {
            // The adapter is built before aim assist runs, so it carries the weapon direction from
            // before any assist correction.
            EffectAdapterDelegate effect_adapter_callback = pPlayer.GetEffectAdapter(null, GetDamageDoneCallback(), pWeaponDirection, pDamageStat, pPushSpeed);
			Debug.Log("HERE");
			if(set_weapon_direction_) {
				pRangeWeapon.SetDirection(pWeaponDirection);
			}

			if(pPlayer.pPlayerInputsController.pJoystickBased) {
				// Casts a circle of radius 2 starting one unit ahead of the player along the aim,
				// sweeping up to 100 units, against the EnemyHitable layer only.
				RaycastHit2D[] hit_enemies = Physics2D.CircleCastAll(pPlayer.transform.position + new Vector3(pWeaponDirection.x,pWeaponDirection.y,0), aimAssistRadius, pWeaponDirection, 100, 1 << LayerMask.NameToLayer("EnemyHitable"));
				if(hit_enemies != null && hit_enemies.Length > 0) {
					RaycastHit2D closest_enemy = hit_enemies[0];
					float closest_distance = aimAssistRadius;
					Vector2 aim_direction = pWeaponDirection.normalized;
					for(int i = 0; i < hit_enemies.Length; ++i) {
						Vector2 to_enemy = hit_enemies[i].collider.transform.position - pPlayer.transform.position;
						// Perpendicular distance from the enemy centre to the aim line through the
						// player, computed as the 2D cross product with the unit aim. Example:
						// with aim (1,0) and an enemy at (5,1.5) relative to the player, the value
						// is |5*0 - 1.5*1| = 1.5, which beats the starting value of 2.
						float distance_value = Mathf.Abs(to_enemy.x * aim_direction.y - to_enemy.y * aim_direction.x);
						if(distance_value < closest_distance) {
							closest_distance = distance_value;
							closest_enemy = hit_enemies[i];
						}
					}
					// If no enemy came closer than 2, the first hit is still used. The vector is
					// not normalized, so its length equals the distance to that enemy.
					weapon_direction_ = closest_enemy.collider.transform.position - pPlayer.transform.position;
					pPlayer.mPlayerGroundCursorArrow.SetDirection(pWeaponDirection);
				}
				if(set_weapon_direction_) {
					pRangeWeapon.SetDirection(pWeaponDirection);
				}
				pRangeWeapon.Shoot(effect_adapter_callback, pWeaponDirection, pRangeFactor);
			}
			else {
				// Without joystick input, no assist runs and the shot uses the captured direction.
				pRangeWeapon.Shoot(effect_adapter_callback, pWeaponDirection, pRangeFactor);
			}
		}
	}
	
	#endregion

	/// <summary>
	/// Enabling only records the flag; nothing here unlocks, so locks set by disabling stay in
	/// place until Exit.
	/// </summary>
	protected void SetAimEnabled(bool value) {
		m_aimEnabled = value;
		if(!m_aimEnabled) {
			pPlayer.mFaceFourDirectionComponent.Lock();
			pPlayer.mPlayerGroundCursorArrow.Lock();
		}
	}
}
