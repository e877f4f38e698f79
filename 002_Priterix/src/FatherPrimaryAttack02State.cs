/*
 * Runs the second primary-attack swing with a fixed PrimaryAttack02 animation and a four-direction
 * weapon direction, and only shakes the camera on hits. Exit sets the next combo number to 1, so
 * this swing alternates with the first.
 */
using UnityEngine;

using Valrarel;
using Valrarel.Data;
using Priterix.Stat;
using Priterix.Player;
using Priterix.Rune;
using Priterix.Effect;
using Priterix.Weapon;

public class FatherPrimaryAttack02State : PlayerAttackMeleeState
{
	public FatherPrimaryAttack02State ()
	{
	}
	
	protected override string pWeaponAnimation
	{
		get
		{
			return "PrimaryAttack02";
		}
	}
	
	/// <summary>
	/// Hit callback: every hit only shakes the camera, with no rune effects.
	/// </summary>
	void DamageDone (MonoBehaviour damaged_component, DamageEffect damage_effect, float applied_damage, bool is_dead) {
		
		Priterix.CameraManager.CameraShakeComponent.sSingleton.AttackShake(Priterix.CameraManager.CameraShakeTypeEnum.Perlin, 0.2f, 0.06f, 2f);
	}
	
	protected override void Exit (int event_code, object sender, params object[] event_parameters)
	{
		pPlayer.pNextAttackNumber = 1;
		base.Exit (event_code, sender, event_parameters);
	}
	protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
	{
		base.BeforeFirstUpdate (event_code, sender, event_parameters);
		pPlayer.pAnimation.Play("PrimaryAttack02");
		
	    pPlayer.pLatestPrimaryAttackStartTime = Time.pPlayer.pTime;
	    pPlayer.SetSprintEnabled(false);
	}

	protected override float pMoveSpeedChangeFactor {
		get {
			return pPlayer.primaryAttackMoveSpeedFactor;
		}
	}
	
	protected override bool pAimEnabledInitial {
		get {
			return false;
		}
	}

	/// <summary>
	/// Snaps the aim to the facing component's four-direction vector for both the weapon direction
	/// and the effect adapter. It passes null as the bleed damage stat.
	/// </summary>
	protected override void EnableWeapon ()
	{
		Priterix.Player.Father father = pPlayer as Priterix.Player.Father;
		CircleWeaponComponent circle_weapon = father.pPrimaryAttackMeleeWeapon;
		circle_weapon.SetDirection(pPlayer.mFaceFourDirectionComponent.GetDirection(pWeaponDirection).GetVector());
		circle_weapon.EnableWeapon (pPlayer.GetEffectAdapter(null, DamageDone, pPlayer.mFaceFourDirectionComponent.GetDirection(pWeaponDirection).GetVector(), father.GetPrimaryAttackDamageStat(), null, father.GetPrimaryAttackPushSpeed()));
	}
	

	protected override void DisableWeapon ()
	{
		Priterix.Player.Father father = pPlayer as Priterix.Player.Father;
		CircleWeaponComponent circle_weapon = father.pPrimaryAttackMeleeWeapon;
		circle_weapon.DisableWeapon ();
	}
}
