using UnityEngine;
using UnityEngine.SceneManagement;
using Priterix.Boot;
using Priterix.Effect;
using Priterix.Enemy;
using Priterix.DivineRelic;
using Priterix.GameManager;
using Priterix.LevelGeneration.KeyMaker;
using Priterix.Inventory;
using Priterix.Player;
using Xunit;

namespace Priterix.Tests
{
	// A divine relic in a level's run: the Cave's first level's relic, picked up by the father and used with its
	// key.
	public class LevelRelicTests
	{
		[Fact]
		public void FatherPicksUpTheCaveRelicAndUsesItWithItsKey()
		{
			BootScene scene = Engine.StartInCave();
			try
			{
				PlayerBase father = GameManagerComponent.sSingleton.GetPlayers()[0];
				SummonCompanionDivineRelic relic = Object.FindObjectOfType<SummonCompanionDivineRelic>();
				father.transform.position = relic.transform.position;
				Engine.Frames(10);
				bool picked_up = relic.transform.parent == father.transform;
				int held = father.pDivineRelicContainer.pRelicCount;
				Input.SetKey(KeyCode.G, true);
				Engine.Frames(1);
				Input.SetKey(KeyCode.G, false);
				bool using_relic = relic.pIsUsing;
				Engine.Frames(90);

				Assert.True(picked_up);
				Assert.Equal(1, held);
				Assert.Equal(relic.pGUID, father.pDivineRelicContainer.GetDivineRelicGUID(0));
				Assert.Equal(1, InventoryComponent.sSingleton.GetItemCount((InventoryItemHandle)Valrarel.Data.IdentifiableAssetCollectionManagerComponent.sSingleton.GetAsset(relic.pGUID)));
				Assert.True(using_relic);
				Assert.False(relic.pIsUsing);
				Assert.InRange(relic.pRelativeCooldownPassed, 0.01f, 0.99f);
			}
			finally
			{
				Engine.Quit(scene);
			}
		}
			// The father is kept across the run's levels, and the relic he holds goes with him: past the finish door, in the
		// boss's level, it is still his and its key still uses it.
		[Fact]
		public void RelicHeldGoesWithTheFatherIntoTheNextLevel()
		{
			BootScene scene = Engine.StartInCave();
			try
			{
				PlayerBase father = GameManagerComponent.sSingleton.GetPlayers()[0];
				SummonCompanionDivineRelic relic = Object.FindObjectOfType<SummonCompanionDivineRelic>();
				father.transform.position = relic.transform.position;
				Engine.Frames(10);
				FinishDoorComponent door = Object.FindObjectOfType<FinishDoorComponent>();
				Engine.Teleport(father.transform, door.transform.position);
				Engine.Frames(60);
				foreach (Charger charger in door.GetComponentsInChildren<Charger>())
				{
					charger.pMainEffectReceiver.ApplyEffect(new DamageEffect(father, DamageTypesEnum.Physical, 100f, null, Vector2.right, 0f, -1f, false, 1f, 1, false, false, DamageRangeEnum.Melee, 0f, -1));
				}
				Engine.Frames(120);
				for (int frame = 0; frame < 300; ++frame)
				{
					Input.SetKey(KeyCode.E, frame == 10);
					Engine.Frames(1);
				}
				Input.SetKey(KeyCode.G, true);
				Engine.Frames(1);
				Input.SetKey(KeyCode.G, false);

				Assert.Equal(BootScene.kBossScene, SceneManager.GetActiveScene().name);
				Assert.True(relic != null);
				Assert.Same(father.transform, relic.transform.parent);
				Assert.Equal(1, father.pDivineRelicContainer.pRelicCount);
				Assert.True(relic.pIsUsing);
			}
			finally
			{
				Engine.Quit(scene);
			}
		}

		// A passive relic from the Cave's chest: the father opens it, steps off and back onto the relic it drops, which is
		// then his, on his passive relics' HUD; he takes its rune too, and a second drop of a chest like it gives a relic he
		// doesn't hold.
		[Fact]
		public void FatherTakesThePassiveRelicTheCaveChestDrops()
		{
			BootScene scene = Engine.StartInCave();
			try
			{
				PlayerBase father = GameManagerComponent.sSingleton.GetPlayers()[0];
				Priterix.Objects.ChestComponent chest = Object.FindObjectOfType<Priterix.Objects.ChestComponent>();
				father.transform.position = chest.transform.position;
				for (int frame = 0; frame < 60; ++frame)
				{
					Input.SetKey(KeyCode.E, frame == 10);
					Engine.Frames(1);
				}
				PassiveDivineRelicBase relic = Object.FindObjectOfType<PassiveDivineRelicBase>();
				father.transform.position = chest.transform.position + Vector3.right * 3f;
				Engine.Frames(10);
				father.transform.position = relic.transform.position;
				Engine.Frames(10);
				Priterix.UI.PassiveDivineRelicHUDElementComponent icon = Object.FindObjectOfType<Priterix.UI.PassiveDivineRelicHUDElementComponent>();
				Priterix.Rune.RuneComponentBase rune = Object.FindObjectOfType<Priterix.Rune.RuneComponentBase>();
				father.transform.position = rune.transform.position;
				Engine.Frames(10);
				chest.GetComponent<Priterix.Loot.LootDropperComponent>().Drop(father, Vector2.right);
				PassiveDivineRelicBase second = System.Array.Find(Object.FindObjectsOfType<PassiveDivineRelicBase>(), item => item != relic);

				Assert.Equal(1, father.pDivineRelicContainer.pRelicCount);
				Assert.Equal(relic.pGUID, father.pDivineRelicContainer.GetDivineRelicGUID(0));
				Assert.Equal(relic, icon.pDivineRelic);
				Assert.True(father.pRuneManager.HasRune(rune.pRuneEnum));
				Assert.NotEqual(relic.pGUID, second.pGUID);
			}
			finally
			{
				Engine.Quit(scene);
			}
		}

		// The loot data's relic of that name, handed out beside the father, who steps onto it.
		static void TakeRelic(PlayerBase father, string name)
		{
			GameObject relic = BootScene.Get<System.Collections.Generic.List<Valrarel.Handle.GuidPrefabHandleAsset>>(Priterix.Loot.LootStaticDataContainer.sSingleton, "divine_relics_prefab_handle_").Find(item => item.name == name).AcquireInstance();
			relic.transform.position = father.transform.position + Vector3.right * 4f;
			Engine.Frames(10);
			father.transform.position = relic.transform.position;
		}

		// Puts the father below the finish door's guards, who come at him, and steps frames (ten seconds at most) till one of
		// them is hurt; tells whether one was, while he doesn't strike.
		static bool GuardHurtByTheFinishDoor(PlayerBase father)
		{
			FinishDoorComponent door = Object.FindObjectOfType<FinishDoorComponent>();
			Engine.Teleport(father.transform, door.transform.position + Vector3.down * 3f);
			Charger[] guards = door.GetComponentsInChildren<Charger>();
			bool hurt = false;
			for (int frame = 0; frame < 600 && !hurt; ++frame)
			{
				Engine.Frames(1);
				hurt = System.Array.Exists(guards, guard => guard.GetComponent<Priterix.HealthComponent>().pPoint < guard.GetComponent<Priterix.HealthComponent>().GetMaxHealthValue());
			}
			return hurt;
		}

		// The relic of the hound from the Cave's chest's relics: taken by the father, its pet appears beside him, and by the
		// finish door's guards it runs to them and bites them, while he doesn't strike.
		[Fact]
		public void HoundRelicsPetFollowsTheFatherAndBitesTheGuards()
		{
			BootScene scene = Engine.StartInCave();
			try
			{
				PlayerBase father = GameManagerComponent.sSingleton.GetPlayers()[0];
				TakeRelic(father, "Relic of the hound");
				Engine.Frames(60);
				CombatPet pet = Object.FindObjectOfType<CombatPet>();
				string states = pet.pHFSM.GetActiveStateINames();
				bool bitten = GuardHurtByTheFinishDoor(father);

				Assert.Same(father, pet.pPlayer);
				Assert.Contains("Normal| Out of Sense", states);
				Assert.True(bitten);
				Assert.InRange(Vector3.Distance(pet.transform.position, father.transform.position), 0f, 10f);
			}
			finally
			{
				Engine.Quit(scene);
			}
		}

		// The relic of vengeance from the Cave's chest's relics: taken by the father, by the finish door's guards, whose blows
		// hurt him, each of his hurts hurts them, on screen, while he doesn't strike.
		[Fact]
		public void VengeanceRelicHurtsTheGuardsOnScreenWhenTheFatherIsHurt()
		{
			BootScene scene = Engine.StartInCave();
			try
			{
				PlayerBase father = GameManagerComponent.sSingleton.GetPlayers()[0];
				TakeRelic(father, "Relic of vengeance");
				Engine.Frames(10);
				bool hurt = GuardHurtByTheFinishDoor(father);

				Assert.True(father.pHealth.pPoint < father.pHealth.GetMaxHealthValue());
				Assert.True(hurt);
				Assert.Equal(1, father.pDivineRelicContainer.pRelicCount);
			}
			finally
			{
				Engine.Quit(scene);
			}
		}

		// The relic of fortune: taken by the father, his luck is doubled, and a champion's loot, at one in two, drops at each
		// drop made for him (its dropper takes his luck).
		[Fact]
		public void FortuneRelicMakesAChampionsLootSure()
		{
			BootScene scene = Engine.StartInCave();
			try
			{
				PlayerBase father = GameManagerComponent.sSingleton.GetPlayers()[0];
				TakeRelic(father, "Relic of fortune");
				Engine.Frames(10);
				EnemyBase champion = scene.pChampionCharger.AcquireInstance().GetComponent<EnemyBase>();
				Priterix.LevelGeneration.Smith.EnemySpawnAreaComponent.MakeEnemyChampion(champion);
				Priterix.Loot.LootDropperComponent dropper = champion.GetComponent<Priterix.Loot.LootDropperComponent>();
				int drops = 0;
				dropper.OnItemDropped += (type, sender) => ++drops;
				for (int i = 0; i < 20; ++i)
				{
					dropper.Drop(father, Vector2.zero);
				}

				Assert.Equal(20, drops);
			}
			finally
			{
				Engine.Quit(scene);
			}
		}

		// The relic of the gatherer: taken by the father, its loot gatherer follows him into the hall, where he kills the
		// spitter worm, and goes to the crystal the worm drops and gathers it.
		[Fact]
		public void GathererRelicsPetFollowsTheFatherAndGathersTheWormsCrystal()
		{
			BootScene scene = Engine.StartInCave();
			try
			{
				PlayerBase father = GameManagerComponent.sSingleton.GetPlayers()[0];
				TakeRelic(father, "Relic of the gatherer");
				Engine.Frames(10);
				LootGathererPet pet = Object.FindObjectOfType<LootGathererPet>();
				ZenraRen.HFSMComponent hfsm = pet.GetComponent<ZenraRen.HFSMComponent>();
				SpitterWorm worm = Object.FindObjectOfType<SpitterWorm>();
				Engine.Teleport(father.transform, worm.transform.position + Vector3.down * 4f);
				worm.pMainEffectReceiver.ApplyEffect(new DamageEffect(father, DamageTypesEnum.Physical, 100f, null, Vector2.up, 0f, -1f, false, 1f, 1, false, false, DamageRangeEnum.Melee, 0f, -1));
				Engine.Frames(1);
				Priterix.Loot.ResourceComponent crystal = Object.FindObjectOfType<Priterix.Loot.ResourceComponent>();
				Vector3 crystal_position = crystal.transform.position;
				string states = "";
				for (int frame = 0; frame < 300 && crystal.gameObject.activeInHierarchy; ++frame)
				{
					crystal_position = crystal.transform.position;
					Engine.Frames(1);
					states += hfsm.GetActiveStateINames();
				}

				Assert.Same(father.transform, pet.GetPlayerTarget());
				Assert.Contains("Follow Player", states);
				Assert.Contains("Follow Loot", states);
				Assert.False(crystal.gameObject.activeInHierarchy);
				Assert.InRange(Vector3.Distance(pet.transform.position, crystal_position), 0f, 1.5f);
				Assert.True(Vector3.Distance(father.transform.position, crystal_position) > 2f);
			}
			finally
			{
				Engine.Quit(scene);
			}
		}
	}
}
