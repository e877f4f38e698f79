using System.Collections.Generic;
using UnityEngine;
using Valrarel;
using Valrarel.Data;
using Valrarel.Pool;
using Plugins.Physics;
using Priterix.DivineRelic;
using Priterix.Inventory;
using Xunit;

namespace Priterix.Tests
{
	public class RelicTests
	{
		// The managers the relics rest on: the inventory, the pool and the asset collection that knows the relics' items.
		static InventoryComponent MakeManagers(params IdentifiableAsset[] items)
		{
			GameObject managers = new GameObject("Managers");
			managers.SetActive(false);
			managers.AddComponent<ObjectPool>();
			InventoryComponent inventory = managers.AddComponent<InventoryComponent>();
			GameObject collection = new GameObject("Relic items");
			collection.transform.SetParent(managers.transform);
			IdentifiableAssetCollectionComponent assets = collection.AddComponent<IdentifiableAssetCollectionComponent>();
			Engine.Fill(assets, "assets_", new List<IdentifiableAsset>(items));
			Engine.Fill(assets, "child_collections_", new List<IdentifiableAssetCollectionComponent>());
			Engine.Fill(managers.AddComponent<IdentifiableAssetCollectionManagerComponent>(), "initialize_mode_", ActivationModeEnum.AtAwake);
			managers.SetActive(true);
			return inventory;
		}

		static DivineRelicInventoryItemHandle MakeItem()
		{
			DivineRelicInventoryItemHandle item = ScriptableObject.CreateInstance<DivineRelicInventoryItemHandle>();
			item.UpdateGUID();
			return item;
		}

		// A relic as its prefab holds it: its item's guid, its transform, visual, shadow and pick-up trigger.
		static T MakeRelic<T>(DivineRelicInventoryItemHandle item) where T : DivineRelicBase
		{
			GameObject go = new GameObject(typeof(T).Name);
			go.AddComponent<PooledObjectComponent>();
			go.AddComponent<TriggerComponent>();
			T relic = go.AddComponent<T>();
			Engine.Fill(relic, "guid_", item.pGUID);
			Engine.Fill(relic, "m_transform", go.transform);
			Engine.Fill(relic, "m_visual", new GameObject("Visual"));
			Engine.Fill(relic, "m_shadow", new GameObject("Shadow"));
			relic.OnCreated_EventHandler(null, null);
			return relic;
		}

		static DivineRelicContainerComponent MakePlayer()
		{
			GameObject player = new GameObject("Player");
			DivineRelicContainerComponent container = player.AddComponent<DivineRelicContainerComponent>();
			container.InitializeOnCreated(player.transform);
			return container;
		}

		[Fact]
		public void ContainerHoldsAPassiveAndAUsableRelicUntilTheInventoryLosesThem()
		{
			Engine.NewScene();
			DivineRelicInventoryItemHandle passive_item = MakeItem(), usable_item = MakeItem();
			InventoryComponent inventory = MakeManagers(passive_item, usable_item);
			DivineRelicContainerComponent container = MakePlayer();
			EnemiesHealthDownDivineRelic passive = MakeRelic<EnemiesHealthDownDivineRelic>(passive_item);
			SummonCompanionDivineRelic usable = MakeRelic<SummonCompanionDivineRelic>(usable_item);
			List<DivineRelicBase> added = new List<DivineRelicBase>();
			container.OnPassiveDivineRelicAdded += relic => added.Add(relic);
			container.OnUsableDivineRelicAdded += relic => added.Add(relic);

			container.AddPassiveDivineRelic(passive);
			container.AddUsableDivineRelic(usable);
			Assert.Equal(new DivineRelicBase[] { passive, usable }, added);
			Assert.Equal(2, container.pRelicCount);
			Assert.Same(container.transform, passive.transform.parent);
			Assert.Equal(1, inventory.GetItemCount(passive_item));
			Assert.Equal(usable_item.pGUID, container.GetDivineRelicGUID(1));

			// Losing the run drops every relic the player holds.
			container.PreRelease();
			Assert.Equal(0, container.pRelicCount);
			Assert.Equal(0, inventory.GetItemCount(passive_item));
			Assert.Equal(0, inventory.GetItemCount(usable_item));
			Assert.False(passive.gameObject.activeSelf);
			Assert.Throws<System.Exception>(() => container.GetDivineRelicGUID(0));
		}

		[Fact]
		public void UsableRelicActsForItsDurationThenCoolsDown()
		{
			Engine.NewScene();
			DivineRelicInventoryItemHandle item = MakeItem();
			MakeManagers(item);
			DivineRelicContainerComponent container = MakePlayer();
			SummonCompanionDivineRelic relic = MakeRelic<SummonCompanionDivineRelic>(item);
			Engine.Fill(relic, "use_duration_", 1f);
			Engine.Fill(relic, "cooldown_", 2f);
			container.AddUsableDivineRelic(relic);
			int uses = 0;
			container.AddOnUsableDevineRelicActivatedCallback(r => ++uses);

			container.Use();
			Assert.True(relic.pIsUsing);
			Engine.Frames(12, 0.1f);
			Assert.False(relic.pIsUsing);

			// Still cooling down: the second use is refused.
			container.Use();
			Assert.Equal(1, uses);
			Engine.Frames(25, 0.1f);
			Assert.Equal(1f, relic.pRelativeCooldownPassed);
			container.Use();
			Assert.Equal(2, uses);
		}

		[Fact]
		public void NewUsableRelicDropsTheOneHeld()
		{
			Engine.NewScene();
			DivineRelicInventoryItemHandle first_item = MakeItem(), second_item = MakeItem();
			InventoryComponent inventory = MakeManagers(first_item, second_item);
			DivineRelicContainerComponent container = MakePlayer();
			GameObject room = new GameObject("Room");
			SummonCompanionDivineRelic first = MakeRelic<SummonCompanionDivineRelic>(first_item);
			SummonCompanionDivineRelic second = MakeRelic<SummonCompanionDivineRelic>(second_item);
			second.transform.SetParent(room.transform);
			second.transform.position = new Vector3(3f, 4f, 0f);
			int dropped = 0;
			first.OnDroped += r => ++dropped;

			container.AddUsableDivineRelic(first);
			container.AddUsableDivineRelic(second);
			Assert.Equal(1, dropped);
			Assert.Same(room.transform, first.transform.parent);
			Assert.Equal(new Vector3(3f, 4f, 0f), first.transform.position);
			Assert.Equal(second_item.pGUID, container.GetDivineRelicGUID(0));
			Assert.Equal(1, container.pRelicCount);
		}
	}
}
