/*
 * A DarkWorm state that keeps the worm's melee weapon armed while it is active. Every quarter
 * second of enemy time it checks whether the target lies within a randomly chosen minimum
 * distance, and pushes sMinimumReachState when it does. InitializeState must run first to cache
 * the worm and its stats. Enter and Exit pair enabling and disabling the weapon, and
 * BeforeFirstUpdate rolls the distance that Update tests.
 */
using UnityEngine;
using ZenraRen;
using Priterix;
using Priterix.Enemy;
using Priterix.Utilities;

public class DarkWormOutOfMinimumDistanceState : State {
	private Priterix.Enemy.DarkWorm enemy_;
	private float minimum_distance_;
	private float latest_check_time_;
	private Valrarel.Data.IStat damage_stat_;
	private Valrarel.Data.IStat push_speed_stat_;
	
    public override void InitializeState() {
        base.InitializeState();

		enemy_ = pGameObjectTransform.GetComponent<Priterix.Enemy.DarkWorm>();
		damage_stat_ = enemy_.pStatsComponent.FindStat(Priterix.Stat.StatEnum.Damage);
		push_speed_stat_ = enemy_.pStatsComponent.FindStat(Priterix.Stat.StatEnum.PrimaryAttackPushSpeed);
	}

    protected override void Enter(int event_code, object sender, params object[] event_parameters) {
		// Push speed is read once, at entry, as a float, so a later change to the stat does not
		// reach the weapon until the next Enter.
		enemy_.pAttackMeleeWeapon.EnableWeapon(
			EffectUtility.CommonEffectAdapter(enemy_, 
			                                  null, 
			                                  damage_stat_, 
			                                  Vector2.zero, 
			                                  push_speed_stat_.GetValue(), null));
    }

    protected override void Exit(int event_code, object sender, params object[] event_parameters) {
		enemy_.pAttackMeleeWeapon.DisableWeapon();
    }

	protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters){
		minimum_distance_ = enemy_.pMinimumDistanceRange.GetRandomFloat();
    }

    protected override void Update() {
		// Throttles the sense check. For example, after a check at 1.00 the next one runs on the
		// first update at 1.25 or later. Since latest_check_time_ starts at 0, the first check
		// waits for enemy time to reach 0.25.
		if(Time.pEnemy.pTime - latest_check_time_ >= 0.25f){
			if(enemy_.pEnemySenseComponent.IsTargetReached(minimum_distance_)){
				PushEvent(EventCodes.sMinimumReachState, null);
			}
			
			// The check time is stored whether or not the event was pushed, so a miss also waits
			// the full interval.
			latest_check_time_ = Time.pEnemy.pTime;
		}
    }

    protected override void LateUpdate() {

    }
    
    public override void CheckNotification(object sender, params object[] notification_parameters) {

    }
}
