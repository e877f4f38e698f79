/*
 * Ice slipper attack: it arms the slipper's normal melee weapon from entry and slides along the
 * facing chosen by the wind-up at the slipper's attack speed. The attack animation's end (event 11)
 * leads to Attack End; a hit (event 94) leads to Attack to Flip. The weapon is disarmed on exit.
 */
using ZenraRen;
using Priterix.Enemy;

public class IceSlipperAttackState : EnemyAttackMeleeState
{
	#region work.

	public override void InitializeState()
	{
		base.InitializeState();

		IceSlipper ice_slipper = pEnemy as IceSlipper;
		pMeleeWeapon = ice_slipper.pNormalAttackMeleeWeapon;
		pMoveStartSpeed = ice_slipper.pAttackSpeed;
	}

	protected override void Enter(int event_code, object sender, params object[] event_parameters)
	{
		base.Enter(event_code, sender, event_parameters);

		MeleeWeaponEnable();
	}

	#endregion
}
