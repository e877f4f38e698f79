using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Valrarel.Data;
using Valrarel.Handle;
using Priterix.Boot;
using Priterix.Champion.PoisonPoolPower;
using Priterix.Effect;
using Priterix.Enemy;
using Priterix.GameManager;
using Priterix.LevelGeneration.Smith;
using Priterix.Morta;
using Priterix.Player;
using Priterix.Stat;
using Xunit;

namespace Priterix.Tests
{
	// Champions: an enemy that a spawn area makes a champion, with its modifier, its look and its power.
	public class ChampionTests
	{
		// A room's enemy spawn area, with one spot at the given position, as the level's rooms hold them.
		static EnemySpawnAreaComponent SpawnArea(Vector2 position)
		{
			GameObject area_object = new GameObject("Enemy spawn area");
			area_object.SetActive(false);
			area_object.AddComponent<CircleCollider2D>().isTrigger = true;
			SmithSpawnAreaComponent spot = new GameObject("Spot").AddComponent<SmithSpawnAreaComponent>();
			spot.transform.SetParent(area_object.transform);
			spot.transform.position = position;
			EnemySpawnAreaComponent area = Engine.Fill(area_object.AddComponent<EnemySpawnAreaComponent>(), "areas_", new List<SmithSpawnAreaComponent> { spot });
			area_object.SetActive(true);
			return area;
		}

		// In the Cave's first level, a spawn area (whose champion chance is whole until the Smith pass sets it) makes the
		// charger that it spawns a champion from the Cave's champion data: the modifier doubles its health and damage, it
		// takes the set's look, and its poison pool power puts pools under the father that it sees, which hurt him.
		[Fact]
		public void SpawnAreasChampionGetsItsModifierAndLookAndItsPoisonPoolHurtsTheFather()
		{
			BootScene scene = Engine.StartInCave();
			try
			{
				PlayerBase father = GameManagerComponent.sSingleton.GetPlayers()[0];
				List<object> hurt_by = new List<object>();
				father.pHealth.OnHit += (owner, effect, amount) => hurt_by.Add(effect.GetOwner());
				EnemySpawnAreaComponent area = SpawnArea((Vector2)father.transform.position + new Vector2(2f, 0f));
				area.Spawn(new PrefabHandle[] { scene.pChampionCharger }, false);
				Charger champion = (Charger)area.pEnemies[0];
				Engine.Frames(240);

				Assert.True(champion.pIsChampion);
				Assert.Equal(100f, champion.pHealthComponent.pPoint);
				Assert.Equal(DamageOwnerCategoryEnum.Champion, champion.GetOwnerType());
				Assert.Equal(100f, champion.pStatsComponent.FindStat(StatEnum.HealthMaximum).GetValue());
				Assert.Equal(2f, champion.pStatsComponent.FindStat(StatEnum.Damage).GetValue());
				Assert.True(champion.pChampionVisualEffect.pIsActive);
				Assert.Equal(Color.green, champion.pChampionVisualEffect.pColor);
				Assert.Contains(hurt_by, owner => owner is PoisonPool);
				Assert.True(father.pHealth.pPoint < father.pHealth.GetMaxHealthValue());
			}
			finally
			{
				Engine.Quit(scene);
			}
		}

		// A champion's death sends it back to the pool, which takes its modifier, powers and look off: its spawn area
		// forgets it, and the pool hands it out again as a plain charger.
		[Fact]
		public void DeadChampionGoesBackToThePoolPlain()
		{
			BootScene scene = Engine.StartInCave();
			try
			{
				PlayerBase father = GameManagerComponent.sSingleton.GetPlayers()[0];
				EnemySpawnAreaComponent area = SpawnArea((Vector2)father.transform.position + new Vector2(2f, 0f));
				area.Spawn(new PrefabHandle[] { scene.pChampionCharger }, false);
				Charger champion = (Charger)area.pEnemies[0];
				Engine.Frames(10);
				champion.pMainEffectReceiver.ApplyEffect(new DamageEffect(father, DamageTypesEnum.Physical, 500f, null, Vector2.right, 0f, -1f, false, 1f, 1, false, false, DamageRangeEnum.Melee, 0f, -1));
				Engine.Frames(120);
				int remembered = area.pEnemies.Count;
				EnemySpawnAreaComponent next_area = SpawnArea((Vector2)father.transform.position + new Vector2(2f, 0f));
				next_area.champion_chance_ = 0f;
				next_area.Spawn(new PrefabHandle[] { scene.pChampionCharger }, false);

				Assert.Equal(0, remembered);
				Assert.Same(champion, next_area.pEnemies[0]);
				Assert.False(champion.pIsChampion);
				Assert.False(champion.pChampionVisualEffect.pIsActive);
				Assert.Equal(50f, champion.pStatsComponent.FindStat(StatEnum.HealthMaximum).GetValue());
				Assert.Equal(50f, champion.pHealthComponent.pPoint);
			}
			finally
			{
				Engine.Quit(scene);
			}
		}

		// An enemy that can't be a champion passes its champion's turn to the next one that its area spawns.
		[Fact]
		public void UnchampionableEnemyPassesItsTurnToTheAreasNextEnemy()
		{
			BootScene scene = Engine.StartInCave();
			try
			{
				GameObject holder = new GameObject("Unchampionable (prefab)");
				holder.SetActive(false);
				GameObject prefab = Object.Instantiate(scene.pChampionCharger.GetNormalPrefab(), holder.transform);
				Engine.Fill(prefab.GetComponent<Charger>(), "championable_", false);
				EnemySpawnAreaComponent area = SpawnArea(new Vector2(2f, 2f));
				area.Spawn(new PrefabHandle[] { BootScene.PooledHandle(prefab) }, false);
				area.champion_chance_ = 0f;
				area.Spawn(new PrefabHandle[] { scene.pChampionCharger, scene.pChampionCharger }, false);

				Assert.Equal(new[] { false, true, false }, new[] { area.pEnemies[0].pIsChampion, area.pEnemies[1].pIsChampion, area.pEnemies[2].pIsChampion });
			}
			finally
			{
				Engine.Quit(scene);
			}
		}

		// In the Cave's level, the Smith pass fills the spawn area of each of its halls with its pattern's spitter worm and
		// two chargers, which are champions by even chances (the worm never is).
		[Fact]
		public void SmithPassFillsTheHallsSpawnAreasWithASpitterAndChargersAmongWhichChampions()
		{
			BootScene scene = Engine.StartInCave(17);
			try
			{
				EnemySpawnAreaComponent[] areas = Object.FindObjectsOfType<EnemySpawnAreaComponent>();
				List<EnemyBase> enemies = new List<EnemyBase>();
				foreach (EnemySpawnAreaComponent area in areas)
				{
					Assert.Contains("Cave hall", Priterix.Utilities.Architect.GetRoomByParent(area).name);
					Assert.Equal(3, area.pEnemies.Count);
					Assert.Single(area.pEnemies, enemy => enemy is SpitterWorm && !enemy.pIsChampion);
					enemies.AddRange(area.pEnemies.Where(enemy => enemy is Charger));
				}

				Assert.Equal(Priterix.LevelGeneration.Matrix.sSinglton.pRooms.FindAll(room => room.name.Contains("Cave hall")).Count, areas.Length);
				Assert.Equal(2 * areas.Length, enemies.Count);
				Assert.Contains(enemies, enemy => enemy.pIsChampion);
				Assert.Contains(enemies, enemy => !enemy.pIsChampion);
			}
			finally
			{
				Engine.Quit(scene);
			}
		}
	}
}
