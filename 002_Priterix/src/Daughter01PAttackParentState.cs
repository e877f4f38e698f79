/*
 * Wraps Linda's primary attack. Entering switches input to aim-based mode and shows the range
 * weapon. Exiting unlocks the four-direction facing and hides the weapon. While active, each
 * update checks whether the delay between primary attacks has passed since the latest attack
 * start, which the shoot state's first update records. Once it has, the state pushes an internal
 * attack-end event.
 */
using UnityEngine;
using Valrarel;
using Priterix;
using Priterix.Player;
using Priterix.Player.Input;
using Priterix.Effect;
using Priterix.Enemy;
using Priterix.Animation;
using Priterix.RenderOrder;
using Valrarel.Data;
using Valrarel.Utilities;
using Priterix.Rune;

public class Daughter01PAttackParentState : ZenraRen.State
{
    /// <summary>
    /// This is held as a PlayerBase but cast to Linda in Enter and Exit, so the owning object has
    /// to carry a Linda component.
    /// </summary>
    private PlayerBase m_player;

    [ZenraRen.ExposeField]
    private FaceDirectionComponent weapon_face_direction_component_;

    [ZenraRen.ExposeField]
    private SpriteRendererDynamicOrderSetter weapon_sprite_renderer_order_setter_, arrow_sprite_renderer_order_setter_;

    [ZenraRen.ExposeField]
    private Transform weapon_aim_pivot_;

    [ZenraRen.ExposeField]
    private float weapon_up_angle_;

    [ZenraRen.ExposeField]
    private float weapon_side_up_angle_;

    [ZenraRen.ExposeField]
    private float weapon_side_angle_;

    [ZenraRen.ExposeField]
    private float weapon_side_down_angle_;

    [ZenraRen.ExposeField]
    private float weapon_down_angle_;

    [ZenraRen.ExposeField]
    private Transform arrow_transform_;

    public override void InitializeState()
    {
        base.InitializeState();
        m_player = pGameObjectTransform.GetComponent<PlayerBase>();
    }

    /// <summary>
    /// Maps the animation direction derived from a facing direction to one of the five exposed
    /// weapon angles. A direction with no mapping throws.
    /// </summary>
    private float GetAxisAngle(DirectionEnum direction)
    {
        switch (direction.GetAnimationDirection())
        {
            case AnimationDirectionEnum.Down:
                return weapon_down_angle_;
            case AnimationDirectionEnum.Side:
                return weapon_side_angle_;
            case AnimationDirectionEnum.SideDown:
                return weapon_side_down_angle_;
            case AnimationDirectionEnum.SideUp:
                return weapon_side_up_angle_;
            case AnimationDirectionEnum.Up:
                return weapon_up_angle_;
            default:
                throw new System.NotImplementedException();
        }
    }

    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
        m_player.pPlayerInputsController.SetInputState(InputStatesEnum.AimBased);
        (m_player as Linda).pPAttackRangeWeapon.Show();
    }

    protected override void Exit(int event_code, object sender, params object[] event_parameters)
    {
        // This Unlock pairs with the Lock in the shoot state's first update, so facing follows
        // input again once the attack ends.
        m_player.mFaceFourDirectionComponent.Unlock();
        (m_player as Priterix.Player.Linda).pPAttackRangeWeapon.Hide();
    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {
    }

    protected override void Update()
    {
        // Example: with a delay of 0.5 and an attack started at time 10.0, the end event is pushed
        // from the first update at or after 10.5. It is pushed again on each later update until
        // the state is left.
        if (Time.pPlayer.pTime - m_player.pLatestPrimaryAttackStartTime >= m_player.GetDelayBetweenPrimaryAttacks())
        {
            PushEvent((int)Priterix_EventsEnum.INTERNAL_PRIMARY_ATTACK_END, null);
        }
    }

    protected override void LateUpdate() { }

    public override void CheckNotification(object sender, params object[] notification_parameters)
    {
    }
}
