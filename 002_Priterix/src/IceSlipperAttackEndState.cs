/*
 * Ice slipper attack recovery: it only plays the attack-end animation from its start on each
 * entry. The animation's end (event 11) leads to Move Random.
 */
using ZenraRen;
using Priterix.Enemy;

public class IceSlipperAttackEndState : State
{
	private IceSlipper enemy_;

	public override void InitializeState()
	{
		base.InitializeState();

		enemy_ = pGameObjectTransform.GetComponent<IceSlipper>();
	}

	#region work.

	protected override void Enter(int event_code, object sender, params object[] event_parameters)
	{
	}

	protected override void Exit(int event_code, object sender, params object[] event_parameters)
	{
	}

	protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
	{
		enemy_.pAnimator.Play(EnemyAnimationStates.IceSlipper.sAttackEnd, 0, 0.0f);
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
