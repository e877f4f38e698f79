/*
 * Root attack for the DeadBois boss. All its work happens once, before the first update: it reads
 * the selected target vector, restarts the root-attack animation and places a root instance taken
 * from the attack prefab's pool at the target.
 */
using UnityEngine;
using Priterix.Boss.DeadBois;
using ZenraRen;

public class DeadBoisRootAttackState : State
{

	DeadBois enemy_;
	Vector3  player_vector_;

	public DeadBoisRootAttackState(){}

	public override void InitializeState ()
	{
		base.InitializeState ();
		enemy_ = pGameObjectTransform.GetComponent<DeadBois>();
	}
	
	protected override void Enter (int event_code, object sender, params object[] event_parameters)
	{
	}
	
	protected override void Exit (int event_code, object sender, params object[] event_parameters)
	{
	}
	
	protected override void BeforeFirstUpdate (int event_code, object sender, params object[] event_parameters)
	{
		// The cast shows that GetSelectedTargetVector returns something that converts to a
		// Vector3.
		player_vector_ = (Vector3)enemy_.pEnemySenseComponent.GetSelectedTargetVector();

		enemy_.pAnimator.Play(Priterix.Enemy.EnemyAnimationStates.DeadBois.sRootAttack,0,0.0f);

		GameObject new_object = enemy_.attackRootSpawningPrefab.AcquireInstance(false);
		// The stored vector is added to the boss position, so it acts as an offset from the boss:
		// a boss at (2,0,0) and a vector (3,0,1) put the root at (5,0,1).
		new_object.transform.position = player_vector_ + enemy_.transform.position;
	}
	
	protected override void Update ()
	{
	}
	
	protected override void LateUpdate ()
	{
	}
	
	public override void CheckNotification (object sender, params object[] notification_parameters)
	{

	}

}
