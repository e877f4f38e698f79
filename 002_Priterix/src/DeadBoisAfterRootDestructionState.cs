/*
 * Before its first update, resets the boss's root count to four so the next spawn fills every
 * position again, and restarts the pull-out animation from its beginning. Enter, exit and
 * per-frame callbacks do nothing.
 */
using Priterix.Boss.DeadBois;
using Priterix.Enemy;

public class DeadBoisAfterRootDestructionState : ZenraRen.State
{
	private DeadBois enemy_;

	public DeadBoisAfterRootDestructionState()
	{ }
	
	public override void InitializeState()
	{
		base.InitializeState();
		
		// Cached once so that later callbacks do not search for the component again.
		enemy_ = pGameObjectTransform.GetComponent<DeadBois>();
	}

	protected override void Enter(int event_code, object sender, params object[] event_parameters)
	{ }
	
	protected override void Exit(int event_code, object sender, params object[] event_parameters)
	{ }
	
	protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
	{
		enemy_.SetHitableRootCount(4);

		enemy_.pAnimator.Play(EnemyAnimationStates.DeadBois.sPullOut, 0, 0.0f);
	}
	
	protected override void Update()
	{ }
	
	protected override void LateUpdate()
	{ }
	
	public override void CheckNotification(object sender, params object[] notification_parameters)
	{ }
}
