/*
 * Bobbing motion for the flying bat. Every update adds a vertical speed of ±2, and every 0.25 s
 * the sign is redrawn at random, so the bat drifts up or down in short random steps.
 */
using ZenraRen;
using UnityEngine;
using Priterix.Enemy;
using Priterix.Weapon;

/// <summary>
/// 잔물결 (물결 치는 듯한 상하 움직임)
/// </summary>
public class BatFlyRipple : State
{
	const float kRippleSpeedMagnitude = 2f;
	const float kRippleDuration = 0.25f;

	Priterix.Enemy.Bat enemy_;

	private float ripple_speed_;
	private float last_ripple_set_time_;

	public override void InitializeState()
	{
		base.InitializeState();
		enemy_ = pGameObjectTransform.GetComponent<Priterix.Enemy.Bat>();
	}

	protected override void Enter(int event_code, object sender, params object[] event_parameters)
	{
		
	}

	protected override void Exit(int event_code, object sender, params object[] event_parameters)
	{
	
	}

	protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
	{

		// Drawing here also stamps the time, so the first 0.25 s window starts at the state's
		// first update.
		SetRandomRipple();
	}

	protected override void Update()
	{
		enemy_.pMovementComponent.AddSpeed(0f, ripple_speed_, false);

		if (Time.pEnemy.pTime - last_ripple_set_time_ >= kRippleDuration)
		{
			SetRandomRipple();
		}
	}

	protected override void LateUpdate()
	{
	}

	public override void CheckNotification(object sender, params object[] notification_parameters)
	{
	}

	void SetRandomRipple()
	{
		// With int arguments the upper bound is excluded, so Range(0, 2) returns 0 or 1, giving
		// even odds of moving down or up.
		if (UnityEngine.Random.Range(0, 2) == 0)
		{
			ripple_speed_ = -kRippleSpeedMagnitude;
		}
		else
		{
			ripple_speed_ = kRippleSpeedMagnitude;
		}

		last_ripple_set_time_ = Time.pEnemy.pTime;
	}
}
