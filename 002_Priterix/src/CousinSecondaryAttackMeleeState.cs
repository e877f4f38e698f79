/*
 * Cousin's secondary melee attack. It plays SecondaryAttack on the body and the weapon and locks
 * aim from the start. Its move factor is 0, so no speed is added even while movement is enabled.
 * Exit resets the next attack number to 1, and the weapon enable and disable notifications do
 * nothing in this state.
 */
using ZenraRen;
using UnityEngine;
using Priterix.Player;
using Priterix.Player.Input;

public class CousinSecondaryAttackMeleeState : PlayerAttackMeleeState
{
    protected override string pWeaponAnimation
    {
        get { return "SecondaryAttack"; }
    }

    protected override float pMoveSpeedChangeFactor
    {
        get { return 0f; }
    }

    protected override bool pAimEnabledInitial
    {
        get { return false; }
    }

    protected override void Exit(int event_code, object sender, params object[] event_parameters)
    {
        pPlayer.pNextAttackNumber = 1;
        base.Exit(event_code, sender, event_parameters);
    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {
        pPlayer.pAnimation.Play("SecondaryAttack");
        base.BeforeFirstUpdate(event_code, sender, event_parameters);
    }

    protected override void DisableWeapon()
    {
    }

    protected override void EnableWeapon()
    {
    }
}
