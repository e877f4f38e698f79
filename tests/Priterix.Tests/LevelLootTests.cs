using UnityEngine;
using Priterix.Boot;
using Priterix.Effect;
using Priterix.Enemy;
using Priterix.GameManager;
using Priterix.LevelGeneration.KeyMaker;
using Priterix.Inventory;
using Priterix.Loot;
using Priterix.Objects;
using Priterix.Morta;
using Priterix.Player;
using Priterix.Utilities;
using Xunit;

namespace Priterix.Tests
{
	// The loot of a level's run: what the Cave's first level's guards drop when they die, and the father picking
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

		// The father walks to each dropped item and takes it with the interaction key (E, once, at frame 10).
		static void TakeItems(PlayerBase father)
		{
			foreach (InventoryItemComponent item in Object.FindObjectsOfType<InventoryItemComponent>())
			{
				father.transform.position = item.transform.position;
				for (int frame = 0; frame < 30; ++frame)
				{
					Input.SetKey(KeyCode.E, frame == 10);
					Engine.Frames(1);
				}
			}
		}

		static int InventoryCount()
		{
			int count = 0;
			foreach (InventoryItemHandle item in InventoryComponent.sSingleton.GetItemsOfType<InventoryItemHandle>())
			{
				count += InventoryComponent.sSingleton.GetItemCount(item);
			}
			return count;
		}

		// Each killed guard drops a resource (a soul, a part or a schematic) beside its globe; once landed, the father takes
		// both into the inventory.
		[Fact]
		public void KilledGuardsDropResourcesThatTheFatherTakesIntoTheInventory()
		{
			BootScene scene = Engine.StartInCave();
			try
			{
				PlayerBase father = GameManagerComponent.sSingleton.GetPlayers()[0];
				foreach (Charger charger in Object.FindObjectOfType<FinishDoorComponent>().GetComponentsInChildren<Charger>())
				{
					charger.pMainEffectReceiver.ApplyEffect(Hit(father, 100f));
				}
				Engine.Frames(60);
				int dropped = Object.FindObjectsOfType<InventoryItemComponent>().Length;
				TakeItems(father);

				Assert.Equal(2, dropped);
				Assert.Equal(2, InventoryCount());
				Assert.Empty(Object.FindObjectsOfType<InventoryItemComponent>());
			}
			finally
			{
				Engine.Quit(scene);
			}
		}

		// The Cave's chest opens once with the interaction key and drops its five things (a schematic, two common parts, a rare
		// part and a rune); a second press gives nothing more.
		[Fact]
		public void CaveChestOpensOnceAndDropsItsResources()
		{
			BootScene scene = Engine.StartInCave();
			try
			{
				PlayerBase father = GameManagerComponent.sSingleton.GetPlayers()[0];
				ChestComponent chest = Object.FindObjectOfType<ChestComponent>();
				int[] found = new int[2];
				for (int press = 0; press < 2; ++press)
				{
					father.transform.position = chest.transform.position;
					for (int frame = 0; frame < 60; ++frame)
					{
						Input.SetKey(KeyCode.E, frame == 10);
						Engine.Frames(1);
					}
					// The second press may take one of the dropped items instead.
					found[press] = Object.FindObjectsOfType<InventoryItemComponent>().Length + Object.FindObjectsOfType<Priterix.Rune.RuneComponentBase>().Length + InventoryCount();
				}

				Assert.Equal(new[] { 5, 5 }, found);
				Assert.False(chest.GetComponentInChildren<InGameInteractibleComponent>().enabled);
			}
			finally
			{
				Engine.Quit(scene);
			}
		}
	}
}
