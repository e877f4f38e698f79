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

		class LuckyPlayer : MonoBehaviour, Priterix.Stat.ILuck
		{
			public IStat GetLuckStat() { return new StatComponentEntry(StatNodeReference.CreateConstMode(2f)); }
		}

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

		static GameObject Child(GameObject parent, string name)
		{
			GameObject child = new GameObject(name);
			child.transform.SetParent(parent.transform);
			return child;
		}

		// The throw arc that carries a dropped item: its clip moves the item and ends with the AnimationEnd event.
		static PrefabHandle ThrowArc()
		{
			GameObject arc = new GameObject("Throw");
			ThrowEffect effect = arc.AddComponent<ThrowEffect>();
			Animator animator = arc.AddComponent<Animator>();
			AnimatorTimeApplierComponent time = arc.AddComponent<AnimatorTimeApplierComponent>();
			time.animator_ = animator;
			Engine.Fill(effect, "point_1_", Child(arc, "Start").transform);
			Engine.Fill(effect, "point_2_", Child(arc, "End").transform);
			Engine.Fill(effect, "target_parent_", Child(arc, "Carrier").transform);
			Engine.Fill(effect, "animator_", animator);
			Engine.Fill(effect, "animator_time_applier_", time);
			Engine.Fill(effect, "states_", new List<ThrowStateLengthPair> { new ThrowStateLengthPair("Throw", 2f) });
			return Pooled<PrefabHandle>(arc);
		}

		static LootDropperComponent Dropper(GameObject owner, params (LootTypeEnum, float)[] chances)
		{
			List<LootTypeDropProbabilityPair> pairs = new List<LootTypeDropProbabilityPair>();
			foreach ((LootTypeEnum type, float chance) in chances)
			{
				pairs.Add(new LootTypeDropProbabilityPair(type, StatNodeReference.CreateConstMode(chance)));
			}
			LootDropParameterAsset parameters = Engine.Fill(ScriptableObject.CreateInstance<LootDropParameterAsset>(), "drop_chances_", pairs);
			LootDropParametersChance drop = new LootDropParametersChance { pPair1 = parameters, pPair2 = StatNodeReference.CreateConstMode(chances.Length > 0 ? 1f : 0f) };
			return Engine.Fill(owner.AddComponent<LootDropperComponent>(), "drop_paramters_chance_", new List<LootDropParametersChance> { drop });
		}

		[Fact]
		public void DroppedPartIsThrownLandsAndGoesIntoTheInventoryWhenPicked()
		{
			Engine.NewScene();
			new GameObject("Pool").AddComponent<ObjectPool>();
			GameObject part_prefab = new GameObject("Common part");
			Engine.Fill(part_prefab.AddComponent<LootInventoryItemComponent>(), "in_game_interactible_", Child(part_prefab, "Interactible"));
			Engine.Fill(part_prefab.GetComponent<LootInventoryItemComponent>(), "trigger_", part_prefab.AddComponent<CircleCollider2D>());
			InventoryItemHandle part = Pooled<InventoryItemHandle>(part_prefab, "common-part");

			GameObject managers = new GameObject("Managers");
			managers.SetActive(false);
			Engine.Fill(managers.AddComponent<IdentifiableAssetCollectionComponent>(), "assets_", new List<IdentifiableAsset> { part });
			managers.AddComponent<IdentifiableAssetCollectionManagerComponent>();
			InventoryComponent inventory = managers.AddComponent<InventoryComponent>();
			LootStaticDataContainer loot = managers.AddComponent<LootStaticDataContainer>();
			Engine.Fill(loot, "common_part_inventory_asset", part);
			Engine.Fill(loot, "common_part_throw_handle_", ThrowArc());
			managers.SetActive(true);

			GameObject enemy = new GameObject("Enemy");
			LootDropperComponent dropper = Dropper(enemy, (LootTypeEnum.CommonPart, 1f));
			List<LootTypeEnum> dropped = new List<LootTypeEnum>();
			dropper.OnItemDropped += (type, sender) => dropped.Add(type);
			dropper.Drop(new GameObject("Player").AddComponent<Collector>(), Vector2.right);
			Assert.Equal(new List<LootTypeEnum> { LootTypeEnum.CommonPart }, dropped);

			LootInventoryItemComponent item = Object.FindObjectOfType<LootInventoryItemComponent>();
			Collider2D trigger = item.GetComponent<Collider2D>();
			Assert.False(trigger.enabled);
			Engine.Frames(5);
			Object.FindObjectOfType<ThrowEffect>().AnimationEnd();
			Assert.True(trigger.enabled);

			ValrarelEvent on_interact = new ValrarelEvent();
			on_interact.AddTarget(new ValrarelEventTarget(item, "OnInteract_EventHandler"));
			on_interact.InvokeEvent(item, item);
			Assert.Equal(1, inventory.GetItemCount(part));
			Assert.False(item.gameObject.activeSelf);
		}

		[Fact]
		public void DropPicksTheTypeItsChanceFallsOnAndReportsMissingChances()
		{
			Engine.NewScene();
			LootStaticDataContainer loot = new GameObject("Loot").AddComponent<LootStaticDataContainer>();
			LootTypeEnum type;

			LootDropParameterAsset powerups = Engine.Fill(ScriptableObject.CreateInstance<LootDropParameterAsset>(), "drop_chances_",
				new List<LootTypeDropProbabilityPair> { new LootTypeDropProbabilityPair(LootTypeEnum.Powerup, StatNodeReference.CreateConstMode(1f)) });
			loot.Drop(Vector2.zero, Vector2.right, powerups, null, out type);
			Assert.Equal(LootTypeEnum.Powerup, type);

			LootDropParameterAsset empty = Engine.Fill(ScriptableObject.CreateInstance<LootDropParameterAsset>(), "drop_chances_", new List<LootTypeDropProbabilityPair>());
			Assert.Null(loot.Drop(Vector2.zero, Vector2.right, empty, null, out type));
			Assert.Equal(LootTypeEnum.None, type);
		}

		[Fact]
		public void LuckOfTheDropMakerRaisesTheDropChance()
		{
			Engine.NewScene();
			new GameObject("Loot").AddComponent<LootStaticDataContainer>();
			LootDropperComponent dropper = Dropper(new GameObject("Enemy"), (LootTypeEnum.Powerup, 1f));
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
		public void ChestOpensOnceAndItsMissedDropIsReported()
		{
			Engine.NewScene();
			GameObject chest_object = new GameObject("Chest");
			Animator animator = chest_object.AddComponent<Animator>();
			LootDropperComponent dropper = Dropper(chest_object);
			int failed = 0;
			dropper.OnDropChanceFailed += sender => failed++;
			ChestComponent chest = chest_object.AddComponent<ChestComponent>();
			GameObject interactible = Child(chest_object, "Interactible");
			interactible.AddComponent<CircleCollider2D>();
			InGameInteractibleComponent interaction = interactible.AddComponent<InGameInteractibleComponent>();
			Engine.Fill(chest, "interactible_component_", interaction);
			Engine.Fill(chest, "m_lootContainerComponent", dropper);
			chest.OnCreated_EventHandler(null, null);
			chest.OnAcquired_EventHandler(null, null);
			Assert.True(interaction.enabled);

			chest.Open_EventHandler(interaction, new GameObject("Player").AddComponent<Collector>());
			Assert.False(interaction.enabled);
			Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("Open"));
			animator.Play("Idle");
			chest.Open_EventHandler(interaction, null);
			Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("Idle"));

			chest.DropLoot();
			Assert.Equal(1, failed);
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
			inventory.RegisterOnChange("soul", on_change);
			inventory.AddItem(soul, 2);
			inventory.AddItem(soul, 1);
			inventory.AddItem(part, 1);
			Assert.Equal(3, inventory.GetItemCount(soul));

			List<InventoryItemAssetIntPair> price = new List<InventoryItemAssetIntPair> { new InventoryItemAssetIntPair(soul, 3), new InventoryItemAssetIntPair(part, 2) };
			Assert.False(inventory.TryPurchase(price));
			Assert.Equal(3, inventory.GetItemCount(soul));

			inventory.AddItem(part, 1);
			Assert.True(inventory.TryPurchase(price));
			Assert.Equal(0, inventory.GetItemCount(soul));
			Assert.Empty(inventory.GetItemsOfType<InventoryItemHandle>());
			Assert.Equal(new List<InventoryItemStateChangeEnum> { InventoryItemStateChangeEnum.Added, InventoryItemStateChangeEnum.Added, InventoryItemStateChangeEnum.Removed }, changes);

			inventory.UnregisterOnChange("soul", on_change);
			inventory.AddItem(soul, 1);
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
			crystal.Trigger_OnEnter(null, player_collider);
			Assert.Equal(3, player.pCrystals);
			Assert.False(crystal.gameObject.activeSelf);

			ResourceComponent other = pool.AcquireInstance(crystals).GetComponent<ResourceComponent>();
			other.Trigger_OnEnter(null, new GameObject("Wall").AddComponent<BoxCollider2D>());
			Assert.False(other.gameObject.activeSelf);
			Assert.Equal(3, player.pCrystals);
		}
	}
}
