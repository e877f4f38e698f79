using Valrarel.Pool;
using UnityEngine;
using Priterix;
using Priterix.Enemy;
using Plugins.Physics;
using Priterix.Sound;
using Priterix.GameManager;
using Priterix.Character.Daughter01.AbilitySlowArea;
using Priterix.Player;
using Priterix.Rune;

public class LindaSlowTrap : MonoBehaviour
{
	object player;
	[SerializeField]
	TriggerComponent trigger_;
	[SerializeField]
	Animator animator_;

	public void Pool_OnAcquired_EventHandler(object sender, object parameter)
	{
		player = GameManagerComponent.sSingleton.GetPlayers()[0];
	}

	public void On_FirstUpdate_EventHandler ( object sender, object parameter )
	{
		animator_.Play("TrapStart");
	}

	public void OnStartAnimationOver()
	{
		animator_.Play("Rune - Trap");
		trigger_.enabled = true;
	}

	public void Trigger_OnEnter_EventHandler(object sender, object parameter)//Called in order to start the animation from detection
	{
		EnemyBase _enemy = (parameter as Collider2D).GetComponent<EnemyBase>();

		if (_enemy == null)
			return;
		trigger_.enabled = false;

		animator_.Play("TrapTrigger");
	}

	public void OnStartExplosion()//Called in order to start the visuals of explosion which releases a visual replica of LSA.
	{
		(player as Linda).SpawnAbilitySlowArea(transform.position);
	}
	

	public void OnJobIsDone()//Called in the last frame
	{
		ObjectPool.sSingleton.ReleaseInstance(gameObject);
	}
}
