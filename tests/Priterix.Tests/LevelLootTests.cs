using UnityEngine;
using Priterix.Boot;
using Priterix.Effect;
using Priterix.Enemy;
using Priterix.GameManager;
using Priterix.LevelGeneration.KeyMaker;
using Priterix.Loot;
using Priterix.Morta;
using Priterix.Player;
using Xunit;

namespace Priterix.Tests
{
	// Job 9: the loot of a level's run: what the Cave's first level's guards drop when they die, and the father picking
	// it up.
	public class LevelLootTests
	{
		static DamageEffect Hit(IDamageOwner owner, float damage)
		{
			return new DamageEffect(owner, DamageTypesEnum.Physical, damage, null, Vector2.right, 0f, -1f, false, 1f, 1, false, false, DamageRangeEnum.Melee, 0f, -1);
		}

		[Fact]
		public void KilledGuardsDropHealthGlobesThatHealTheFatherWhoWalksOntoThem()
		{
			BootScene scene = Engine.StartInCave();
			try
			{
				PlayerBase father = GameManagerComponent.sSingleton.GetPlayers()[0];
				Charger[] chargers = Object.FindObjectOfType<FinishDoorComponent>().GetComponentsInChildren<Charger>();
				father.pMainEffectReceiver.ApplyEffect(Hit(chargers[0], 20f));
				foreach (Charger charger in chargers)
				{
					charger.pMainEffectReceiver.ApplyEffect(Hit(father, 100f));
				}
				Engine.Frames(60);
				HealthGlobeComponent[] globes = Object.FindObjectsOfType<HealthGlobeComponent>();
				float hurt = father.pHealth.pPoint;
				father.transform.position = globes[0].transform.position;
				Engine.Frames(30);

				Assert.Equal(2, chargers.Length);
				Assert.Equal(2, globes.Length);
				Assert.True(father.pHealth.pPoint > hurt);
				Assert.False(globes[0].gameObject.activeSelf);
				Assert.True(globes[1].gameObject.activeSelf);
			}
			finally
			{
				Engine.Quit(scene);
			}
		}

		// A dropped globe is thrown out of the dead guard and can be drunk only once it has landed: the father standing
		// where it falls gets nothing while it is in the air.
		[Fact]
		public void HealthGlobeInTheAirIsNotDrunk()
		{
			BootScene scene = Engine.StartInCave();
			try
			{
				PlayerBase father = GameManagerComponent.sSingleton.GetPlayers()[0];
				Charger charger = Object.FindObjectOfType<FinishDoorComponent>().GetComponentInChildren<Charger>();
				father.pMainEffectReceiver.ApplyEffect(Hit(charger, 20f));
				charger.pMainEffectReceiver.ApplyEffect(Hit(father, 100f));
				HealthGlobeComponent globe = Object.FindObjectOfType<HealthGlobeComponent>();
				father.transform.position = globe.transform.position;
				float hurt = father.pHealth.pPoint;
				Engine.Frames(10);
				bool in_the_air = globe.gameObject.activeSelf;
				float health_in_the_air = father.pHealth.pPoint;
				Engine.Frames(60);

				Assert.True(in_the_air);
				Assert.Equal(hurt, health_in_the_air);
				Assert.False(globe.gameObject.activeSelf);
				Assert.True(father.pHealth.pPoint > hurt);
			}
			finally
			{
				Engine.Quit(scene);
			}
		}
	}
}
