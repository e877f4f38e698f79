/*
 * Acts as the shared aiming phase of Linda's secondary attack. Enter switches player input to
 * aim-based control and shows the secondary range weapon. Update turns the player to face the aim
 * direction every frame, and Exit unlocks facing and hides the weapon again.
 */
using UnityEngine;

using ZenraRen;
using Valrarel;
using Priterix;
using Priterix.Player;
using Priterix.Effect;
using Priterix.Player.Input;
using UnityEngine.Assertions;
using Priterix.Enemy;
using UnityEngine.UI;

public class Daughter01SAttackParentState : State
{
	Priterix.Player.Linda m_player;

	public override void InitializeState ()
	{
		base.InitializeState ();

		m_player = this.pGameObjectTransform.GetComponent<Priterix.Player.Linda> ();
	}

	protected override void Enter (int event_code, object sender, params object[] event_parameters)
	{
		m_player.pPlayerInputsController.SetInputState (InputStatesEnum.AimBased);

		m_player.pSAttackRangeWeapon.Show ();
	}

	protected override void Exit (int event_code, object sender, params object[] event_parameters)
	{
		// Releases any facing lock so the player can turn freely after this state ends.
		m_player.mFaceFourDirectionComponent.Unlock ();

		m_player.pSAttackRangeWeapon.Hide ();
	}

	protected override void BeforeFirstUpdate (int event_code, object sender, params object[] event_parameters)
	{		
	}

	protected override void Update ()
	{
		Vector2 weaponAimDirection = m_player.pPlayerInputsController.pWeaponAimDirection;
		// Normalize leaves a zero vector as zero, so with no aim input SetDirection receives
		// (0,0).
		weaponAimDirection.Normalize ();

		m_player.mFaceFourDirectionComponent.SetDirection (weaponAimDirection);
	}

	protected override void LateUpdate ()
	{
	}

	public override void CheckNotification (object sender, params object[] notification_parameters)
	{
	}
}
