/*
 * While active, keeps the jelly's melee weapon armed and checks four times a second whether the
 * target is within a minimum distance. The distance is drawn from the Jelly's range on each entry.
 * Once the target is that close, the state pushes event 88 on every check until it is left.
 */
using UnityEngine;
using ZenraRen;
using Valrarel.Data;
using Valrarel.Handle;
using Priterix.Effect;
using Priterix.Enemy;
using Priterix.Weapon;
using Priterix.Utilities;


public class JellyOutOfMinimumDistance : State
{
	private Priterix.Enemy.Jelly enemy_;

	/// <summary>
	/// Drawn once per entry, so the trigger distance stays fixed for the whole stay.
	/// </summary>
	private float minimum_distance_;

	/// <summary>
	/// Not reset on entry, so the first check after re-entry waits until 0.25 s have passed since
	/// the last check of the previous stay.
	/// </summary>
	private float latest_check_time_;

	private IStat damage_stat_;
	private IStat push_speed_stat_;

	public override void InitializeState ()
	{
		base.InitializeState();

		enemy_ = pGameObjectTransform.GetComponent<Priterix.Enemy.Jelly>();
		damage_stat_ = enemy_.pStatsComponent.FindStat(Priterix.Stat.StatEnum.Damage);
		push_speed_stat_ = enemy_.pStatsComponent.FindStat(Priterix.Stat.StatEnum.PrimaryAttackPushSpeed);
	}

	protected override void Enter (int event_code, object sender, params object[] event_parameters)
	{
		// Armed with a zero push direction, unlike the slip weapon's directed push, and disarmed
		// again in Exit.
		enemy_.pAttackMeleeWeapon.EnableWeapon(EffectUtility.CommonEffectAdapter(enemy_, null,damage_stat_, Vector2.zero, push_speed_stat_.GetValue(), null));
	}

	protected override void Exit (int event_code, object sender, params object[] event_parameters)
	{
		enemy_.pAttackMeleeWeapon.DisableWeapon();
	}

	protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
	{
		minimum_distance_ = enemy_.pMinimumDistanceRange.GetRandomFloat();
	}

	protected override void Update ()
	{
		// Checks are throttled: entering at 5.0 with the last check at 4.9 gives the first test at
		// 5.15, then every 0.25 s.
		if (Time.pEnemy.pTime - latest_check_time_ >= 0.25f)
		{
			if (enemy_.pEnemySenseComponent.IsTargetReached(minimum_distance_))
			{
				PushEvent(88, null);
			}

			latest_check_time_ = Time.pEnemy.pTime;
		}
	}

	protected override void LateUpdate ()
	{
		
	}
	
	public override void CheckNotification(object sender, params object[] notification_parameters)
	{
		
	}
}
