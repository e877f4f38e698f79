/*
 * Spawns laser cross nodes on ground tiles near the first player. When its enemy has a visible
 * target and spawnDelay has passed in enemy time, it places spawnNumber nodes. Each node gets this
 * power as its damage owner and the power damage stat.
 */
using UnityEngine;
using Priterix.AI;
using Priterix.Effect;
using Priterix.LevelGeneration;
using Priterix.Utilities;
using Valrarel.Data;
using Valrarel.Handle;
using Valrarel.Utilities;
using Priterix.GameManager;

namespace Priterix.Champion.LaserCrossPower
{
	public class LaserCrossChampionPower : ChampionPowerParent, IDamageOwner
    {
    	[SerializeField]
		private float spawnDelay = 20f;

		[SerializeField]
		private int spawnNumber = 4;
        [SerializeField]
        private PrefabHandle LaserCrossPrefabAsset;

        private int radius = 5;
        private float lastSpawnTime;

        private void Start()
		{
			// Backdating by spawnDelay lets the first spawn happen as soon as a target is seen.
			lastSpawnTime = Time.pEnemy.pTime - spawnDelay;
		}

        private void Spawn()
        {
			for (int i =0; i < spawnNumber; i++)
			{
            	// The tile query runs on every iteration around the first player only, using a
            	// radius of 5 tiles of ground physics.
            	var tiles = Architect.GetTilesAroundPosition (GameManagerComponent.sSingleton.GetPlayers () [0].transform.position, radius, radius, tile => tile.pTilePhysicEnum == TilePhysicEnum.Ground);
            	var chosenTile = RandomUtility.GetRandomItem (tiles);
            	
				// A null pick skips that node, and the spawn timer only advances when at least one
				// node was placed.
				if (chosenTile != null) {
					var cross = LaserCrossPrefabAsset.AcquireInstance ();
					cross.GetComponent<LaserCrossNode> () .Spawn (chosenTile.transform.position, this, PowerDamageStat);
					lastSpawnTime = Time.pEnemy.pTime;
				}
			}
        }

		private void Update()
		{
			if (enemy_ != null && enemy_.pEnemySenseComponent.pHaveTarget && enemy_.pEnemySenseComponent.CanSeeTarget () && Time.pEnemy.pTime > lastSpawnTime + spawnDelay) {
				Spawn ();
			}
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
