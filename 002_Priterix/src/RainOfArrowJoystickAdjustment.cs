/*
 * Lets a joystick player steer the rain-of-arrows target marker. Enter places the marker a fixed
 * distance from the body along the aim direction and shows it. Update moves it by the move input
 * each frame and keeps it inside the main camera's world rectangle, and Exit hides it.
 */
using Valrarel;
using ZenraRen;
using Valrarel.Utilities;
using UnityEngine;
using Priterix;
using Priterix.Player;

public class RainOfArrowJoystickAdjustment : State, ICooldownAbility
{
    Linda linda_;

    [ExposeField]
    public float speed_;

    [ExposeField]
    public RemainingCooldownStatAsset remaining_roa_cooldown_stat_;

    [ExposeField]
    public float joystick_enemyless_distance_ = 5f;

    public override void InitializeState()
    {
        base.InitializeState();
        linda_ = this.pGameObjectTransform.GetComponent<Priterix.Player.Linda>();
    }

    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
        base.Enter(event_code, sender, event_parameters);

        // Example: body at (2,1) and aim (0,3), normalized to (0,1), with distance 5 give (2,6);
        // the Vector2 cast drops z, so the marker's z becomes 0.
        linda_.pSecondaryAbilityTargetMarker.transform.position = (Vector3)((Vector2)linda_.pBody.transform.position + joystick_enemyless_distance_ * linda_.pPlayerInputsController.pWeaponAimDirection.normalized);

        linda_.pSecondaryAbilityTargetMarker.enabled = true;
    }

    protected override void Update()
    {
        base.Update();

        Vector2 target = linda_.pSecondaryAbilityTargetMarker.transform.position;
        // Moves by speed_ times the input vector once per Update; no input leaves the target where
        // it was.
        target += speed_ * linda_.pPlayerInputsController.pInputMoveDirection;
        linda_.pSecondaryAbilityTargetMarker.transform.position = Priterix.CameraManager.CameraManagerComponent.sSingleton.pMainCameraEye.WorldRect().Clamp(target);
    }

    protected override void Exit(int event_code, object sender, params object[] event_parameters)
    {
        base.Exit(event_code, sender, event_parameters);

        linda_.pSecondaryAbilityTargetMarker.enabled = false;
    }

    #region ICooldownAbility implementation

    public bool CheckAbilityCooldownIsReady()
    {
        // Ready only when the remaining rain-of-arrows cooldown is zero or below.
        return remaining_roa_cooldown_stat_.GetValue() <= 0;
    }

    #endregion
}
