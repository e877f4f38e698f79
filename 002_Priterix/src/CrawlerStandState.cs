/*
 * Holds the crawler in its looking animation for 0.3 seconds of enemy time, then asks for a move.
 * The enemy component is fetched once in InitializeState and the timer starts in
 * BeforeFirstUpdate, so Update depends on both having run first.
 */
using ZenraRen;
using UnityEngine;
using Priterix.Enemy;

/// <summary>
/// A class CrawlerStandState.　
/// </summary>
public class CrawlerStandState : State
{
	private EnemyBase enemy_;

	// 状態に遷移した時刻
	private float start_time_;

	public CrawlerStandState()
	{ }

	public override void InitializeState()
	{
		base.InitializeState();

		enemy_ = pGameObjectTransform.GetComponent<EnemyBase>();
	}

	protected override void Enter(int event_code, object sender, params object[] event_parameters) { }

	protected override void Exit(int event_code, object sender, params object[] event_parameters) { }

	protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
	{
		enemy_.pAnimator.Play(EnemyAnimationStates.Crawler.sLooking, 0, 0.0f);
		start_time_ = Time.pEnemy.pTime;
	}

	protected override void Update()
	{
		// Once 0.3 has elapsed, a Move event is pushed on every Update until the state is left.
		if (Time.pEnemy.pTime - start_time_ >= 0.3f)
		{
			PushEvent((int)Priterix_EventsEnum.ANIMATION_COMPLETE, null);
		}
	}

	protected override void LateUpdate() { }

	public override void CheckNotification(object sender, params object[] notification_parameters)
	{
	}

}
