/*
 * Entry state for the ice slipper. When entered, it turns off physical damage through the enemy's
 * health component. Every other hook is empty, so nothing here turns that setting back on when the
 * state is left.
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

public class IceSlipperInitializeState : State
{
	protected EnemyBase enemy_;

	public override void InitializeState ()
	{
		base.InitializeState();

		// Cached once here because Enter runs later and needs the EnemyBase; if the component is
		// missing, Enter throws on this null field.
		enemy_ = pGameObjectTransform.GetComponent<EnemyBase>();
	}

	protected override void Enter (int event_code, object sender, params object[] event_parameters)
	{
		enemy_.pHealthComponent.SetPhysicalDamageEnabled(false);
	}

	protected override void Exit (int event_code, object sender, params object[] event_parameters)
	{

	}

	protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
	{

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
