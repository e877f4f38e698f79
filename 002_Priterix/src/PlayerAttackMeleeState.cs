/*
 * Base class for melee attack states driven by animation notifications. Enter switches input to
 * aim-based mode. BeforeFirstUpdate captures the normalized face and weapon aim, points the facing
 * and ground cursor that way and applies the subclass's initial aim setting. Update keeps facing
 * on the live aim while aim is enabled and adds movement while it is allowed. Notifications start
 * the weapon animation, lock aim, switch the weapon and toggle movement, and Exit disables the
 * weapon and unlocks facing and cursor.
 */
using ZenraRen;
using UnityEngine;
using Priterix.Player;
using Priterix.Player.Input;
using Priterix.Weapon;

public abstract class PlayerAttackMeleeState : State
{

    protected Priterix.Player.PlayerBase pPlayer { get; private set; }

    /// <summary>
    /// Set to false at initialization, and changed only by the PLAYER_MOVE_ENABLE and
    /// PLAYER_MOVE_DISABLE notifications.
    /// </summary>
    protected bool player_can_move;
    private bool m_aimEnabled;

    /// <summary>
    /// CousinHFSM sets this field from outside by its name, so keep the name unchanged.
    /// </summary>
    [ExposeField]
    protected Animator weapon_animator_;

    [ExposeField]
    protected AnimatorTimeApplierComponent weapon_animator_time_applier_;

    protected Vector2 face_direction_;
    protected Vector2 weapon_direction_;
    protected Vector2 pFaceDirection { get { return face_direction_; } }
    protected Vector2 pWeaponDirection { get { return weapon_direction_; } }

    bool is_in_state_;

    protected abstract string pWeaponAnimation { get; }
    protected abstract float pMoveSpeedChangeFactor { get; }
    protected abstract bool pAimEnabledInitial { get; }

    public override void InitializeState()
    {
        pPlayer = pGameObjectTransform.GetComponent<PlayerBase>();
        base.InitializeState();
        player_can_move = false;
    }

    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
        is_in_state_ = true;
        pPlayer.pPlayerInputsController.SetInputState(InputStatesEnum.AimBased); 
    }

    protected override void Exit(int event_code, object sender, params object[] event_parameters)
    {
        // The weapon is disabled here as well, so it is off on exit even if the disable
        // notification never arrived.
        DisableWeapon();
        pPlayer.mFaceFourDirectionComponent.Unlock();
        pPlayer.mPlayerGroundCursorArrow.Unlock();
        is_in_state_ = false;
    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {
        face_direction_ = pPlayer.pPlayerInputsController.pFaceAimDirection.normalized;
        // Weapon direction is captured only here, so it stays fixed for the whole attack while
        // face direction can keep following aim.
        weapon_direction_ = pPlayer.pPlayerInputsController.pWeaponAimDirection.normalized;
        pPlayer.mFaceFourDirectionComponent.SetDirection(face_direction_);
        pPlayer.mPlayerGroundCursorArrow.SetDirection(face_direction_);

        // Runs after the direction calls so that, when a subclass starts with aim disabled, facing
        // and cursor lock onto the captured direction.
        SetAimEnabled(pAimEnabledInitial);
    }

    protected override void Update()
    {
        if (m_aimEnabled)
        {
            face_direction_ = pPlayer.pPlayerInputsController.pFaceAimDirection.normalized;
            pPlayer.mFaceFourDirectionComponent.SetDirection(pFaceDirection);
            pPlayer.mPlayerGroundCursorArrow.SetDirection(pFaceDirection);
        }

        if (player_can_move)
        {
            // Added speed is the factor times move speed times the unit input direction. For
            // example, a factor of 0.5 with move speed 6 adds 3 at full input, and zero input adds
            // nothing.
            pPlayer.pMovementComponent.AddSpeed(pMoveSpeedChangeFactor * pPlayer.GetMoveSpeed() * pPlayer.pPlayerInputsController.pInputMoveDirection.normalized, false);
        }
    }

    public override void CheckNotification(object sender, params object[] notification_parameters)
    {
        // The first notification parameter must be a boxed int code. Codes not listed below fall
        // through the switch unchanged.
        Priterix_NotificationsEnum notif = (Priterix_NotificationsEnum)(int)notification_parameters[0];

        switch (notif)
        {
            case Priterix_NotificationsEnum.ANIMATION_MELEE_WEAPON_ANIMATION_START:
                weapon_animator_.Play(pWeaponAnimation);
                break;
            case Priterix_NotificationsEnum.ANIMATION_AIM_DISABLE:
                SetAimEnabled(false);
                break;
            case Priterix_NotificationsEnum.ANIMATION_MELEE_WEAPON_ENABLE:
                EnableWeapon();
                break;
            case Priterix_NotificationsEnum.ANIMATION_MELEE_WEAPON_DISABLE:
                DisableWeapon();
                break;
            case Priterix_NotificationsEnum.PLAYER_MOVE_DISABLE:
                player_can_move = false;
                break;
            case Priterix_NotificationsEnum.PLAYER_MOVE_ENABLE:
                player_can_move = true;
                break;
        }
    }

    /// <summary>
    /// Only disabling has side effects. Passing false locks facing and cursor, while true just sets
    /// the flag and leaves the locks to be released in Exit.
    /// </summary>
    private void SetAimEnabled(bool value)
    {
        m_aimEnabled = value;

        if (!m_aimEnabled)
        {
            pPlayer.mFaceFourDirectionComponent.Lock();
            pPlayer.mPlayerGroundCursorArrow.Lock();
        }
    }

    protected abstract void EnableWeapon();
    protected abstract void DisableWeapon();
}
