/*
 * Loop phase of the kamikaze attack. It only restarts the attack-loop animation on its first
 * update. It moves nothing, arms no weapon and pushes no events, so leaving it depends on
 * transitions raised elsewhere.
 */
using UnityEngine;
using ZenraRen;
using Valrarel.Data;
using Valrarel.Handle;
using Priterix.Enemy;
using Priterix.Stat;
using Priterix.Weapon;
using Priterix.Effect;
using Priterix.Player;

public class KamikazeAttackLoopState : State
{
	private Priterix.Enemy.Kamikaze enemy_;

	public override void InitializeState ()
	{
		base.InitializeState();
		
		// Cached here because BeforeFirstUpdate needs the Kamikaze; if the component is missing,
		// that call throws.
		enemy_ = pGameObjectTransform.GetComponent<Priterix.Enemy.Kamikaze>();
	}

	protected override void Enter (int event_code, object sender, params object[] event_parameters)
	{

	}

	protected override void Exit (int event_code, object sender, params object[] event_parameters)
	{

	}

	protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
	{
		// Layer 0 from normalized time 0, so each entry restarts the loop clip.
		enemy_.pAnimator.Play(EnemyAnimationStates.Kamikaze.sAttackLoop, 0, 0.0f);
	}

	protected override void Update ()
	{
		
	}

	protected override void LateUpdate ()
	{
		
	}
	
	public override void CheckNotification(object sender, params object[] notification_parameters)
	{
		
	}
}
