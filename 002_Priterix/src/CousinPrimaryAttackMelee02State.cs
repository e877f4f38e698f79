/*
 * Second hit of Cousin's primary melee combo. It plays PrimaryAttack02 on both the body and the
 * weapon, lets the player drift at half move speed, and locks aim from the start. On exit it sets
 * the next attack number back to 1. It drives the same primary CircleWeaponComponent as the first
 * hit.
 */
using ZenraRen;
using UnityEngine;
using Priterix.Player;
using Priterix.Player.Input;
using Priterix.Weapon;

public class CousinPrimaryAttackMelee02State: PlayerAttackMeleeState {

	protected override string pWeaponAnimation
	{
		get { return "PrimaryAttack02"; }
	}

	protected override float pMoveSpeedChangeFactor
	{
        get { return 0.5f; }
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
        pPlayer.pAnimation.Play("PrimaryAttack02");
        base.BeforeFirstUpdate(event_code, sender, event_parameters);
    }

    protected override void EnableWeapon()
    {
        // The player must be a Cousin: the as cast yields null otherwise, and the next line
        // dereferences the result.
        Cousin cousin = pPlayer as Cousin;
        CircleWeaponComponent weapon = cousin.pPrimaryAttackMeleeWeapon;

        weapon.SetDirection(pWeaponDirection);
        // The direction is the weapon aim captured once in BeforeFirstUpdate. Damage stat and push
        // speed come from the Cousin, the same values the first hit uses.
        weapon.EnableWeapon(pPlayer.GetEffectAdapter(null, null, pWeaponDirection, cousin.GetPrimaryAttackDamageStat(), null, cousin.GetPrimaryAttackPushSpeed(), null));
    }

    protected override void DisableWeapon()
    {
        Cousin cousin = pPlayer as Cousin;
        CircleWeaponComponent weapon = cousin.pPrimaryAttackMeleeWeapon;
        weapon.DisableWeapon();
    }
}
