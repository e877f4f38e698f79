/*
 * Drops meteor strikes on the first player. When the enemy has a visible target and spawnDelay has
 * passed in enemy time, it acquires a pooled meteor area and initializes it at that player's
 * position. It passes its enemy and power damage stat to that area.
 */
using UnityEngine;
using Priterix.Weapon;
using Priterix.Effect;
using Priterix.MaterialsAndShaders;
using Priterix.AI;
using FMOD = Valrarel.FMOD;
using Valrarel.Pool;
using Valrarel.Data;
using Valrarel.Handle;
using Priterix.LevelGeneration;
using Priterix.Common;
using Priterix.Enemy;
using Priterix.GameManager;

namespace Priterix.Champion.LaserCrossPower
{
	public class MortalMortaMortars : ChampionPowerParent, IDamageOwner
	{
		[SerializeField]
		private float spawnDelay = 2f;
		[SerializeField]
		private PrefabHandle Meteor;
		private int radius = 5;
		private float lastSpawnTime;

		private void Start()
		{
			// Backdated so the first strike can happen as soon as a target is seen.
			lastSpawnTime = Time.pEnemy.pTime - spawnDelay;
		}

		private void Update()
		{
			if (enemy_ != null && enemy_.pEnemySenseComponent.pHaveTarget && enemy_.pEnemySenseComponent.CanSeeTarget () && Time.pEnemy.pTime > lastSpawnTime + spawnDelay) {
				Spawn ();
			}
		}

		private void Spawn()
		{
			//For now assuming we only have one player
			var go = Meteor.AcquireInstance ();

				// The area takes the first player's position at this moment, and the timer
				// restarts only after the area is initialized.
				go.GetComponent<MeteorExplosionArea> ().Init (GameManagerComponent.sSingleton.GetPlayers () [0].transform.position, enemy_, PowerDamageStat);
				lastSpawnTime = Time.pEnemy.pTime;
		}

		public DamageOwnerCategoryEnum GetOwnerType()
		{
			return DamageOwnerCategoryEnum.Champion;
		}

		public MonoBehaviour GetMainComponent()
		{
			return this;
		}

	}
}
