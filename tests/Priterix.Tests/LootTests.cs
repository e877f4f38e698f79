/*
 * Unit tests for loot pieces, each built by hand in a new scene rather than through the game's
 * boot. They cover the loot container's choice of drop type, a dropper's chance scaled by the luck
 * of whoever the drop is made for, inventory purchases with their change events, and pooled
 * resources handed to a collector on contact. The helpers make pooled prefab handles and droppers
 * from (type, chance) pairs, and Engine.NewScene at the start of each test keeps its objects apart
 * from other tests.
 */
using System.Collections.Generic;
using Priterix.Inventory;
using Priterix.Loot;
using Priterix.Objects;
using Priterix.Utilities;
using Priterix.VFX.Throw;
using UnityEngine;
using Valrarel.Data;
using Valrarel.Events;
using Valrarel.Handle;
using Valrarel.Pool;
using Xunit;

namespace Priterix.Tests
{
	public class LootTests
	{
		class Collector : MonoBehaviour, IResourceCollector
		{
			public int pCrystals;
			public void AddCrystal(int value) { pCrystals += value; }
		}

		/// <summary>
		/// Drop maker whose luck stat is a constant 2, used to show the luck scaling a dropper's
		/// chance.
		/// </summary>
		class LuckyPlayer : MonoBehaviour, Priterix.Stat.ILuck
		{
			public IStat GetLuckStat() { return new StatComponentEntry(StatNodeReference.CreateConstMode(2f)); }
		}

		/// <summary>
		/// Makes a pool-ready handle: the prefab gets a PooledObjectComponent and is deactivated
		/// before Initialize takes it, and a guid, when given, is filled in first.
		/// </summary>
		static T Pooled<T>(GameObject prefab, string guid = null) where T : PrefabHandle
		{
			prefab.AddComponent<PooledObjectComponent>();
			prefab.SetActive(false);
			T handle = ScriptableObject.CreateInstance<T>();
			if (guid != null)
			{
				Engine.Fill(handle, "guid_", guid);
			}
			handle.Initialize(prefab, true);
			return handle;
		}

		/// <summary>
		/// Builds a dropper whose single parameter set maps each given loot type to its constant
		/// chance.
		/// </summary>
		static LootDropperComponent Dropper(GameObject owner, params (LootTypeEnum, float)[] chances)
		{
			List<LootTypeDropProbabilityPair> pairs = new List<LootTypeDropProbabilityPair>();
			foreach ((LootTypeEnum type, float chance) in chances)
			{
				pairs.Add(new LootTypeDropProbabilityPair(type, StatNodeReference.CreateConstMode(chance)));
			}
			LootDropParameterAsset parameters = Engine.Fill(ScriptableObject.CreateInstance<LootDropParameterAsset>(), "drop_chances_", pairs);
			// pPair2 is the set's overall chance to drop at all: 1 when any pairs are given, 0
			// when there are none.
			LootDropParametersChance drop = new LootDropParametersChance { pPair1 = parameters, pPair2 = StatNodeReference.CreateConstMode(chances.Length > 0 ? 1f : 0f) };
			return Engine.Fill(owner.AddComponent<LootDropperComponent>(), "drop_paramters_chance_", new List<LootDropParametersChance> { drop });
		}

		[Fact]
		public void DropPicksTheTypeItsChanceFallsOnAndReportsMissingChances()
		{
			Engine.NewScene();
			LootStaticDataContainer loot = new GameObject("Loot").AddComponent<LootStaticDataContainer>();
			LootTypeEnum type;

			LootDropParameterAsset powerups = Engine.Fill(ScriptableObject.CreateInstance<LootDropParameterAsset>(), "drop_chances_",
				new List<LootTypeDropProbabilityPair> { new LootTypeDropProbabilityPair(LootTypeEnum.Powerup, StatNodeReference.CreateConstMode(1f)) });
			// A lone pair with chance 1 means the roll can only land on Powerup.
			loot.Drop(Vector2.zero, Vector2.right, powerups, null, out type);
			Assert.Equal(LootTypeEnum.Powerup, type);

			LootDropParameterAsset empty = Engine.Fill(ScriptableObject.CreateInstance<LootDropParameterAsset>(), "drop_chances_", new List<LootTypeDropProbabilityPair>());
			// With no pairs there is nothing to drop: Drop returns null and reports None.
			Assert.Null(loot.Drop(Vector2.zero, Vector2.right, empty, null, out type));
			Assert.Equal(LootTypeEnum.None, type);
		}

		[Fact]
		public void LuckOfTheDropMakerRaisesTheDropChance()
		{
			Engine.NewScene();
			new GameObject("Loot").AddComponent<LootStaticDataContainer>();
			LootDropperComponent dropper = Dropper(new GameObject("Enemy"), (LootTypeEnum.Powerup, 1f));
			// The overall chance is lowered to 0.6 after building, so only luck can make all 20
			// drops succeed.
			dropper.pDropParametersChance[0].pPair2 = StatNodeReference.CreateConstMode(0.6f);
			int dropped = 0;
			dropper.OnItemDropped += (type, sender) => dropped++;

			// A luck of 2 doubles the 0.6 chance, so every drop succeeds.
			LuckyPlayer player = new GameObject("Player").AddComponent<LuckyPlayer>();
			for (int i = 0; i < 20; ++i)
			{
				dropper.Drop(player, Vector2.zero);
			}
			Assert.Equal(20, dropped);
		}

		[Fact]
		public void PurchaseTakesItsPriceOnlyWhenItIsAllThere()
		{
			Engine.NewScene();
			InventoryComponent inventory = new GameObject("Inventory").AddComponent<InventoryComponent>();
			InventoryItemHandle soul = Engine.Fill(ScriptableObject.CreateInstance<InventoryItemHandle>(), "guid_", "soul");
			InventoryItemHandle part = Engine.Fill(ScriptableObject.CreateInstance<InventoryItemHandle>(), "guid_", "part");
			List<InventoryItemStateChangeEnum> changes = new List<InventoryItemStateChangeEnum>();
			InventoryItemStateChangedDelegate on_change = (sender, change, item) => changes.Add(change);
			// Only changes to the item with guid "soul" are recorded, so adding parts adds nothing
			// to the list.
			inventory.RegisterOnChange("soul", on_change);
			inventory.AddItem(soul, 2);
			inventory.AddItem(soul, 1);
			inventory.AddItem(part, 1);
			Assert.Equal(3, inventory.GetItemCount(soul));

			List<InventoryItemAssetIntPair> price = new List<InventoryItemAssetIntPair> { new InventoryItemAssetIntPair(soul, 3), new InventoryItemAssetIntPair(part, 2) };
			// The price needs 2 parts but only 1 is held, so the purchase fails and takes nothing,
			// leaving 3 souls.
			Assert.False(inventory.TryPurchase(price));
			Assert.Equal(3, inventory.GetItemCount(soul));

			inventory.AddItem(part, 1);
			// With 2 parts held, both costs are met exactly, and both counts fall to 0.
			Assert.True(inventory.TryPurchase(price));
			Assert.Equal(0, inventory.GetItemCount(soul));
			Assert.Empty(inventory.GetItemsOfType<InventoryItemHandle>());
			// Two adds, then a single Removed for the whole purchase, though the 3 souls went in
			// two adds.
			Assert.Equal(new List<InventoryItemStateChangeEnum> { InventoryItemStateChangeEnum.Added, InventoryItemStateChangeEnum.Added, InventoryItemStateChangeEnum.Removed }, changes);

			inventory.UnregisterOnChange("soul", on_change);
			inventory.AddItem(soul, 1);
			// Once unregistered, adding a soul records nothing more.
			Assert.Equal(3, changes.Count);
		}

		[Fact]
		public void ResourceGoesToItsCollectorAndBackToThePool()
		{
			Engine.NewScene();
			ObjectPool pool = new GameObject("Pool").AddComponent<ObjectPool>();
			GameObject crystal_prefab = new GameObject("Crystal");
			crystal_prefab.AddComponent<CircleCollider2D>();
			Engine.Fill(crystal_prefab.AddComponent<ResourceComponent>(), "value_", 3);
			PrefabHandle crystals = Pooled<PrefabHandle>(crystal_prefab);
			Collector player = new GameObject("Player").AddComponent<Collector>();
			Collider2D player_collider = player.gameObject.AddComponent<CircleCollider2D>();

			ResourceComponent crystal = pool.AcquireInstance(crystals).GetComponent<ResourceComponent>();
			crystal.Drop(new Vector2(1f, 2f), Vector2.right, 1f);
			Assert.Equal(new Vector3(1f, 2f, 0f), crystal.transform.position);
			// The player's collider belongs to a collector: it gets the crystal's value of 3, and
			// the crystal deactivates.
			crystal.Trigger_OnEnter(null, player_collider);
			Assert.Equal(3, player.pCrystals);
			Assert.False(crystal.gameObject.activeSelf);

			ResourceComponent other = pool.AcquireInstance(crystals).GetComponent<ResourceComponent>();
			// A wall has no collector, yet the crystal still deactivates, and the player's total
			// stays at 3.
			other.Trigger_OnEnter(null, new GameObject("Wall").AddComponent<BoxCollider2D>());
			Assert.False(other.gameObject.activeSelf);
			Assert.Equal(3, player.pCrystals);
		}
	}
}
