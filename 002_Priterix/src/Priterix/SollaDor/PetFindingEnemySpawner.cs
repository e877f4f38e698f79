/*
 * Controls the enemy group inside the pet-finding cutscene replacement. At Start it counts the
 * enemies already under it, subscribes to their deaths and gives the wave manager the waves data
 * from PetFindingData. Update marks when that first group is gone. When the waves finish, any
 * survivors of the first group are sent running. XP is then shared, the room's doors unlocked, the
 * saving cutscene started at the parent's position, and the parent destroyed. Each spawned enemy
 * stays hidden until its spawn effect finishes.
 */
using Valrarel.Handle;
using ZenraRen;
using Valrarel.FMOD;
using Valrarel.Pool;
using Priterix.Utilities;
using Priterix.Enemy;
using Priterix.Player;
using Priterix.Animation;
using Priterix;
using UnityEngine;
using Valrarel.Spawn;
using Priterix.SollaDor;
using Priterix.King;

namespace Priterix.SollaDor
{
public class PetFindingEnemySpawner : MonoBehaviour
{
	[SerializeField]
	private WaveBasedSpawnManagerComponent wave_manager_;

	[SerializeField]
	private PrefabHandle spawning_effect_;
	
	[SerializeField]
	private Transform[] dark_claw_positions_;

	PetFindingData pet_finding_event_;

	int enemy_counter_;

	EnemyBase[] enemies_;

	bool is_first_enemies_died_;

	public Transform[] pDarkClawPosition
	{
		get {return dark_claw_positions_;}
	}

	void Start()
	{
		// Depends on PetFindingData.sSingleton having been set by its Initilize before this Start
		// runs.
		pet_finding_event_ = PetFindingData.sSingleton;
		
		enemies_ = GetComponentsInChildren<EnemyBase>();
		// Counts only the enemies present under this object at Start. Enemies spawned by waves
		// later are not subscribed here and do not change the count.
		enemy_counter_ = enemies_.Length;
		for(int i=0;i<enemies_.Length;++i)
		{
			enemies_[i].OnEnteredDieState -= SpawnedEnemy_OnEnteredDieState;
			enemies_[i].OnEnteredDieState += SpawnedEnemy_OnEnteredDieState;
		}
		is_first_enemies_died_ = false;
		wave_manager_.pWavesData = pet_finding_event_.pWavesData;
	}

	
	void SpawnedEnemy_OnEnteredDieState(EnemyBase enemy)
	{
		enemy_counter_--;
		// Each enemy unsubscribes on death, so it can decrement the counter only once.
		enemy.OnEnteredDieState -= SpawnedEnemy_OnEnteredDieState;
	}
	
	public void OnWavesFinished_EventHandler(object sender, object parameter)
	{
		if(!is_first_enemies_died_)
		{
			// Runs only if the first group has not all died. At that point every EnemyBase still
			// under this object gets the Run event.
			EnemyBase[] ally_enemies = GetComponentsInChildren<EnemyBase>();
			for(int i =0;i<ally_enemies.Length;++i)
			{
				ally_enemies[i].pHFSM.PushEvent((int)EnemyEvent.Run,null);
			}
		}

		// The parent is captured before anything else. Destroying it also removes this component
		// and every child enemy.
		Transform enemy_parent = transform.parent;
		ProfileDataComponent.sSingleton.ShareXPBetweenCurrentPlayers( 400);
		pet_finding_event_.ChunkDoorOpen();
		pet_finding_event_.PlaySavingCutscene(enemy_parent.position);
		Destroy(enemy_parent.gameObject);
	}
	
	public void OnSpawn_EventHandler(object sender, object parameter)
	{
		PooledObjectComponent spawned = parameter as PooledObjectComponent;
		GameObject game_object=spawned.gameObject;
		// The spawned object is deactivated immediately and reactivated by the effect's completion
		// callback.
		game_object.SetActive(false);
		SpawnEffectComponent t=spawning_effect_.AcquireInstance().GetComponent<SpawnEffectComponent>();
		t.InitializeEffect(spawned.transform.position, delegate () 
		{
			game_object.SetActive(true);
		});
	}

	void Update()
	{
		if(enemy_counter_<=0)
		{
			is_first_enemies_died_=true;
			// Resetting to 1 stops the branch from running again each frame, while
			// is_first_enemies_died_ stays true.
			enemy_counter_ = 1;
		}
	}

}
}
