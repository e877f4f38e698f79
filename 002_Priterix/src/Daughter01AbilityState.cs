/*
 * State for Linda's ability. Entering it reports the use and stamps the time, and the first update
 * starts the trap animation. The animation-start notification then spawns a slow area, or a slow
 * trap when the trap rune is held. The stamped time drives the cooldown check.
 */
using ZenraRen;
using UnityEngine;
using Priterix.Player;
using Valrarel.Data;
using Priterix.GameManager;
using Priterix.Rune;

public class Daughter01AbilityState : State, ICooldownAbility
{
	private Linda pPlayer;

	[ExposeField]
	public StatNodeReference coolDown;
	float lastTrapTime;

	public override void InitializeState()
	{
		base.InitializeState ();
		pPlayer = pGameObjectTransform.GetComponent <Linda> ();
		// Backdating by 100 makes the ability ready at once. For example, at time 5 it is ready if
		// 5 > -95 + cooldown, which holds for any cooldown below 100.
		lastTrapTime = Time.pPlayer.pTime - 100;
	}

	protected override void Enter(int event_code, object sender, params object[] event_parameters)
	{
		pPlayer.AbilityUsed(PlayerAbilityEnum.Linda_Ability);
		lastTrapTime = Time.pPlayer.pTime;
	}

	protected override void Exit(int event_code, object sender, params object[] event_parameters)
	{
	}

	protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
	{
		pPlayer.pAnimation.Play(PlayerAnimationStates.Linda.Trap);
		pPlayer.pPlayerInputsController.GetAbilityDataPackage(2).ResetStartTime();
	}

	protected override void Update()
	{
	}

	protected override void LateUpdate()
	{
  }
	
	public override void CheckNotification(object sender, params object[] notification_parameters)
	{
		// The first notification parameter must be a boxed Priterix_NotificationsEnum, or the cast
		// throws.
		Priterix_NotificationsEnum _notification = (Priterix_NotificationsEnum)notification_parameters[0];
		if ( _notification == Priterix_NotificationsEnum.ANIMATION_Ablity_Start )
		{
			if (!pPlayer.pRuneManager.HasRune(RuneTypeEnum.LindaAbilityTrap))
			{
				pPlayer.SpawnAbilitySlowArea();
			}
				else
				{
					pPlayer.SpwanSlowTrap();
				}
		}
	}

	public bool CheckAbilityCooldownIsReady()
	{
		return Time.pPlayer.pTime > lastTrapTime + coolDown.GetValue();
	}
}
