/*
 * Tests divine relics, shrine effects and runes on players built in code. The relic tests register
 * the relic items with the managers, take each relic from a pool prefab and add it to a relic
 * container. They then check the container's count, the inventory's counts, and what using,
 * replacing or releasing a relic does. The shrine test gives the effect controller a counting
 * effect and checks that a new effect replaces the held one and that death removes the last. The
 * rune test checks slot replacement and release.
 */
using System.Collections.Generic;
using UnityEngine;
using Valrarel;
using Valrarel.Data;
using Valrarel.Handle;
using Valrarel.Pool;
using Plugins.Physics;
using Priterix.DivineRelic;
using Priterix.Inventory;
using Priterix.Player;
using Priterix.Rune;
using Priterix.Shrines;
using Xunit;

namespace Priterix.Tests
{
	public class RelicTests
	{
		// The managers the relics rest on: the inventory, the pool and the asset collection that knows the relics' items.
		static InventoryComponent MakeManagers(params IdentifiableAsset[] items)
		{
			GameObject managers = new GameObject("Managers");
			// The object stays inactive while its components and fields are set, so their Awake
			// only runs at SetActive(true) with the item list and the AtAwake mode already in
			// place.
			managers.SetActive(false);
			managers.AddComponent<ObjectPool>();
			InventoryComponent inventory = managers.AddComponent<InventoryComponent>();
			GameObject collection = new GameObject("Relic items");
			// Parented under the managers so it wakes together with them.
			collection.transform.SetParent(managers.transform);
			IdentifiableAssetCollectionComponent assets = collection.AddComponent<IdentifiableAssetCollectionComponent>();
			Engine.Fill(assets, "assets_", new List<IdentifiableAsset>(items));
			Engine.Fill(managers.AddComponent<IdentifiableAssetCollectionManagerComponent>(), "initialize_mode_", ActivationModeEnum.AtAwake);
			managers.SetActive(true);
			return inventory;
		}

		static DivineRelicInventoryItemHandle MakeItem()
		{
			DivineRelicInventoryItemHandle item = ScriptableObject.CreateInstance<DivineRelicInventoryItemHandle>();
			// Each item gets a fresh guid; a relic is tied to its item by copying this guid into
			// its guid_ field.
			item.UpdateGUID();
			return item;
		}

		// A relic as the pool hands it out from its prefab: its item's guid, its transform, visual, shadow and pick-up trigger.
		static T MakeRelic<T>(DivineRelicInventoryItemHandle item) where T : DivineRelicBase
		{
			GameObject prefab = new GameObject(typeof(T).Name);
			// Inactive so no relic code wakes on the prefab itself.
			prefab.SetActive(false);
			prefab.AddComponent<PooledObjectComponent>();
			prefab.AddComponent<TriggerComponent>();
			T relic = prefab.AddComponent<T>();
			GameObject visual = new GameObject("Visual"), shadow = new GameObject("Shadow");
			visual.transform.SetParent(prefab.transform);
			shadow.transform.SetParent(prefab.transform);
			// The fields are set on the prefab before the pool copies it; Unity's copy keeps the
			// guid and points the transform, visual and shadow references at the copy's own
			// objects.
			Engine.Fill(relic, "guid_", item.pGUID);
			Engine.Fill(relic, "m_transform", prefab.transform);
			Engine.Fill(relic, "m_visual", visual);
			Engine.Fill(relic, "m_shadow", shadow);
			PrefabHandle handle = ScriptableObject.CreateInstance<PrefabHandle>();
			handle.Initialize(prefab, true);
			T instance = ObjectPool.sSingleton.AcquireInstance(handle).GetComponent<T>();
			// The creation handler is called here by hand, with null sender and arguments, before
			// the relic is used.
			instance.OnCreated_EventHandler(null, null);
			return instance;
		}

		static DivineRelicContainerComponent MakePlayer()
		{
			GameObject player = new GameObject("Player");
			DivineRelicContainerComponent container = player.AddComponent<DivineRelicContainerComponent>();
			// Added relics are reparented to the container's transform, as the first test checks.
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

			// Each add raises its own event, so the list holds passive then usable; the usable
			// ends at index 1 because the passive took 0.
			container.AddPassiveDivineRelic(passive);
			container.AddUsableDivineRelic(usable);
			Assert.Equal(new DivineRelicBase[] { passive, usable }, added);
			Assert.Equal(2, container.pRelicCount);
			Assert.Same(container.transform, passive.transform.parent);
			// Adding a relic also puts its item in the inventory, one of each.
			Assert.Equal(1, inventory.GetItemCount(passive_item));
			Assert.Equal(usable_item.pGUID, container.GetDivineRelicGUID(1));

			// Losing the run drops every relic the player holds.
			container.PreRelease();
			Assert.Equal(0, container.pRelicCount);
			Assert.Equal(0, inventory.GetItemCount(passive_item));
			Assert.Equal(0, inventory.GetItemCount(usable_item));
			// The released relic's object is deactivated, not destroyed.
			Assert.False(passive.gameObject.activeSelf);
			// With no relics held, asking for index 0 throws.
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
			// The callback counts only uses that the container lets through.
			container.AddOnUsableDevineRelicActivatedCallback(r => ++uses);
			// A fresh relic has passed none of its cooldown, so 25 frames of 0.1 s, 2.5 s in all,
			// are stepped to cover the 2 s cooldown before the first use.
			Assert.Equal(0f, relic.pRelativeCooldownPassed);
			Engine.Frames(25, 0.1f);

			container.Use();
			Assert.True(relic.pIsUsing);
			// 12 frames, 1.2 s, run past the 1 s use duration.
			Engine.Frames(12, 0.1f);
			Assert.False(relic.pIsUsing);

			// Still cooling down: the second use is refused.
			container.Use();
			Assert.Equal(1, uses);
			// Another 2.5 s finishes the cooldown, read as a ratio of exactly 1, so the third call
			// counts as the second use.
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
			// The new relic lies in a room at (3, 4, 0); picking it up leaves the held one there,
			// parented to the room at that position.
			second.transform.SetParent(room.transform);
			second.transform.position = new Vector3(3f, 4f, 0f);
			int dropped = 0;
			first.OnDroped += r => ++dropped;

			container.AddUsableDivineRelic(first);
			container.AddUsableDivineRelic(second);
			Assert.Equal(1, dropped);
			Assert.Same(room.transform, first.transform.parent);
			Assert.Equal(new Vector3(3f, 4f, 0f), first.transform.position);
			// The container holds one usable relic, so the new one takes index 0 and the count
			// stays 1.
			Assert.Equal(second_item.pGUID, container.GetDivineRelicGUID(0));
			Assert.Equal(1, container.pRelicCount);
		}

		// A shrine's effect as the controller sees it: it tells when it is taken off.
		class CountedShrineEffect : ShrineEffect
		{
			/// <summary>
			/// Counts DestroyEffect calls so the test sees which effect the controller removed and
			/// how often.
			/// </summary>
			public int pDestroyed;

			public CountedShrineEffect(PlayerBase player, ShrineTypeEnum type) : base(player, null, type)
			{
			}

			/// <summary>
			/// Creates nothing, so adding the effect does no more than the controller's own work.
			/// </summary>
			protected override void CreateEffect()
			{
			}

			public override void DestroyEffect()
			{
				++pDestroyed;
			}
		}

		[Fact]
		public void ShrineControllerKeepsOneEffectAndLosesItWhenThePlayerDies()
		{
			Engine.NewScene();
			PlayerBase player = new GameObject("Player").AddComponent<Mark>();
			GameObject body = new GameObject("Shrine effects");
			// The object stays inactive while animator_ and shrine_aniamtions_ are filled, so the
			// controller wakes with both set.
			body.SetActive(false);
			body.transform.SetParent(player.transform);
			ShrineEffectController controller = body.AddComponent<ShrineEffectController>();
			Animator animator = body.AddComponent<Animator>();
			Engine.Fill(controller, "animator_", animator);
			// Only ArmorUp is mapped to an animation state; the pulse effect has no entry.
			Engine.Fill(controller, "shrine_aniamtions_", new List<ShrineAnimationPair> { new ShrineAnimationPair { pPair1 = ShrineTypeEnum.ArmorUp, pPair2 = "Armor Glow" } });
			body.SetActive(true);
			int removed = 0;
			controller.on_remove_ += effect => ++removed;

			CountedShrineEffect armor = new CountedShrineEffect(player, ShrineTypeEnum.ArmorUp);
			controller.AddEffect(armor);
			Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("Armor Glow"));

			CountedShrineEffect pulse = new CountedShrineEffect(player, ShrineTypeEnum.ExplosionPulse);
			// An effect of another type takes the place of the first: the armor is destroyed once
			// and on_remove_ fires once.
			controller.AddEffect(pulse);
			Assert.Equal(1, armor.pDestroyed);
			Assert.Equal(1, removed);

			// Death removes the pulse the same way, bringing removals to 2 and sending the
			// animator back to Idle.
			player.RaiseOnDeathMethods(true);
			Assert.Equal(1, pulse.pDestroyed);
			Assert.Equal(2, removed);
			Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("Idle"));
		}

		static RuneComponentBase MakeRune(RuneTypeEnum type, RuneSlotEnum slot)
		{
			GameObject go = new GameObject(type.ToString());
			// Type, slot and visual are filled before any manager sees the rune; the visual is a
			// child so it moves with the rune.
			RuneComponentBase rune = go.AddComponent<RuneComponentBase>();
			Engine.Fill(rune, "rune_type_", type);
			Engine.Fill(rune, "slot_", slot);
			GameObject visual = new GameObject("Visual");
			visual.transform.SetParent(go.transform);
			Engine.Fill(rune, "visual_", visual);
			return rune;
		}

		[Fact]
		public void RuneTakesItsSlotAndDropsTheRuneThatHeldIt()
		{
			Engine.NewScene();
			PlayerBase player = new GameObject("Player").AddComponent<Mark>();
			// (5, 1, 0) is where a replaced rune is later left.
			player.transform.position = new Vector3(5f, 1f, 0f);
			RuneManagerComponent runes = player.gameObject.AddComponent<RuneManagerComponent>();
			runes.runes_parent_ = player.transform;
			runes.Initialize(player);
			List<string> changes = new List<string>();
			// Each change is logged as slot:before>after, with - for none, so a replacement shows
			// as two entries: the old rune leaving, then the new one arriving.
			player.OnRuneChanged += (slot, before, after) => changes.Add(slot + ":" + (before == null ? "-" : before.name) + ">" + (after == null ? "-" : after.name));
			// The first two enum values give two runes of different types for the same slot.
			RuneTypeEnum[] types = (RuneTypeEnum[])System.Enum.GetValues(typeof(RuneTypeEnum));
			RuneComponentBase first = MakeRune(types[0], RuneSlotEnum.RuneSlot1);
			RuneComponentBase second = MakeRune(types[1], RuneSlotEnum.RuneSlot1);

			runes.AddRune(first);
			Assert.True(first.pIsAdded);
			Assert.Same(first, runes.GetRune(RuneSlotEnum.RuneSlot1));
			// CheckSlot reports whether a slot is filled, and RuneSlot0 was never used.
			Assert.False(runes.CheckSlot(RuneSlotEnum.RuneSlot0));

			runes.AddRune(second);
			Assert.False(first.pIsAdded);
			// The replaced rune is unparented and left at the player's position.
			Assert.Null(first.transform.parent);
			Assert.Equal(new Vector3(5f, 1f, 0f), first.transform.position);
			Assert.Same(second, runes.GetRune(RuneSlotEnum.RuneSlot1));
			Assert.False(runes.HasRune(types[0]));
			Assert.Equal(new[] { "RuneSlot1:->" + first.name, "RuneSlot1:" + first.name + ">-", "RuneSlot1:->" + second.name }, changes);

			// The player going back to the pool leaves every rune behind.
			runes.OnRelease_EventHandler(null, null);
			Assert.False(runes.CheckSlot(RuneSlotEnum.RuneSlot1));
			Assert.False(second.pIsAdded);
		}
	}
}
