/*
 * Bat melee attack with a time limit: it enables the weapon before the base first update, then
 * pushes NotifyBatAttackDone on each update once the bat's attack duration has passed since entry.
 */
using Valrarel;
using ZenraRen;
using UnityEngine;
using Priterix.Effect;
using Priterix.Enemy;
using Priterix.Stat;
using Priterix.Weapon;

/// <summary>
/// 박쥐 공격 상태
/// </summary>
public class BatAttackState : EnemyAttackMeleeState
{
	protected override void BeforeFirstUpdate(int event_code, object sender, object[] event_parameters)
	{
		MeleeWeaponEnable();
		base.BeforeFirstUpdate(event_code, sender, event_parameters);
	}

	protected override void Update()
	{
		// The as-cast yields null unless the owning enemy is a Bat.
		if (Time.pEnemy.pTime - pEnteringTime >= (pEnemy as Bat).pAttackDuration)
		{
			PushEvent((int)Valrarel.EventCode.ECode46);
		}

		base.Update();
	}
}
