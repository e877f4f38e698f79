/*
 * Entry state of the crawler-type enemies (the spiked ball's "Out of Screen"). When entered, it
 * turns off physical damage through the enemy's health component, so the enemy cannot be hurt
 * while off screen; the Behavior state that follows turns it back on.
 */
using ZenraRen;
using Priterix.Enemy;

public class CrawlerInitializationState : State
{
	private EnemyBase enemy_;

	public override void InitializeState()
	{
		base.InitializeState();

		enemy_ = pGameObjectTransform.GetComponent<EnemyBase>();
	}

	#region work.

	protected override void Enter(int event_code, object sender, params object[] event_parameters)
	{
		enemy_.pHealthComponent.SetPhysicalDamageEnabled(false);
	}

	protected override void Exit(int event_code, object sender, params object[] event_parameters)
	{
	}

	protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
	{
	}

	protected override void Update()
	{
	}

	protected override void LateUpdate()
	{
	}

	public override void CheckNotification(object sender, params object[] notification_parameters)
	{
	}

	#endregion
}
