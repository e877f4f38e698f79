/*
 * Runs the queen's spawn action. On Enter it asks the shared spawner whether a spawn is needed; if
 * not, it pushes 46 at once to leave. Otherwise it plays the spawning start clip and waits for a
 * notification whose first parameter is 10. It then spawns and plays the end clip.
 */
using UnityEngine;
using ZenraRen;
using Valrarel.Utilities;
using Priterix.Utilities;
using Priterix.Enemy;

public class QueenSpiderSpawnState : State {
	[ExposeField]
	EnemySpawnerComponent spawner;

	EnemyBase m_enemy;
	public override void InitializeState ()
	{
		base.InitializeState ();
		m_enemy = this.pGameObjectTransform.GetComponent<EnemyBase>();
	}

	protected override void Enter (int event_code, object sender, params object[] event_parameters)
	{
		if(!spawner.CheckNeedToSpawn())
		{
			PushEvent(46, this, null);
		}
	}

	protected override void BeforeFirstUpdate (int event_code, object sender, params object[] event_parameters)
	{
		m_enemy.pAnimator.Play(EnemyAnimationStates.Spider.sSpawningStart);
	}

	protected override void Update ()
	{
	}

	protected override void LateUpdate ()
	{
	}

	protected override void Exit (int event_code, object sender, params object[] event_parameters)
	{
		
	}

	public override void CheckNotification (object sender, params object[] notification_parameters)
	{
		if((int)notification_parameters[0]==10)
		{
			spawner.SpawnIfNeeded();
			m_enemy.pAnimator.Play(EnemyAnimationStates.Spider.sSpawningEnd);
		}
	}
}
