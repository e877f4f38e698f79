/*
 * Checks how damage and timed effects pass from an effect receiver to the health, shield and
 * effect-handler components, on bare targets in an empty scene and in a full Cave game. A bare
 * test builds a target with MakeTarget and may add a handler joined through its
 * InitializeOnCreated. It then applies effects through the receiver and runs frames of a fixed
 * length so timed effects can run out. The asserts read health points, stat values, enabled flags
 * and ApplyEffect's result, which is false for an effect that is refused or absorbed.
 */
using System.Collections.Generic;
using Priterix.Boot;
using Priterix.Effect;
using Priterix.GameManager;
using Priterix.King;
using Priterix.Player;
using Priterix.Stat;
using Priterix.UI;
using Priterix.Utilities;
using UnityEngine;
using UnityEngine.UI;
using Valrarel.Data;
using Valrarel.Handle;
using Valrarel.Pool;
using Xunit;

namespace Priterix.Tests
{
	public class CombatTests
	{
		/// <summary>
		/// The smallest damage owner the effect adapters accept; it always reports itself as a
		/// player's.
		/// </summary>
		class Attacker : MonoBehaviour, IDamageOwner
		{
			public DamageOwnerCategoryEnum GetOwnerType() { return DamageOwnerCategoryEnum.Player; }
			public MonoBehaviour GetMainComponent() { return this; }
		}

		/// <summary>
		/// Holds the parts that MakeTarget builds, so a test can reach the receiver, health and
		/// stats of one object.
		/// </summary>
		class Target
		{
			public GameObject pObject;
			public EffectReceiver pReceiver;
			public HealthComponent pHealth;
			public StatComponent pStats;
		}

		// A hittable object joined the way its host (Destructible, EnemyBase, PlayerBase) joins it: the receiver is
		// initialized, then the health registers on it with the owner's stats.
		static Target MakeTarget(float max_health, params (StatEnum, float)[] stats)
		{
			// Time scales live in the static global Time class and outlast a scene, so each one is
			// set back to 1 here; a scale left over from another test would otherwise stretch or
			// stop the timed effects.
			foreach (TimeType type in global::Time.pTypes)
			{
				global::Time.GetTimeData(type).pTimeScale = 1f;
			}
			Target target = new Target();
			target.pObject = new GameObject("Target");
			target.pObject.AddComponent<CircleCollider2D>().radius = 0.5f;
			target.pReceiver = target.pObject.AddComponent<EffectReceiver>();
			Engine.Fill(target.pReceiver, "applicable_effect_types_", new List<EffectEnum> { EffectEnum.Damage, EffectEnum.Push, EffectEnum.ModifyStat, EffectEnum.Halt, EffectEnum.Slow, EffectEnum.Poison, EffectEnum.Status });
			target.pStats = target.pObject.AddComponent<StatComponent>();
			// Maximum health is always added first as a constant stat, and the extra pairs follow
			// it, so a test can set armor, regeneration or speed without a stat tree.
			target.pStats.AddStat(StatEnum.HealthMaximum, new StatComponentEntry(StatNodeReference.CreateConstMode(max_health)));
			foreach ((StatEnum stat, float value) in stats)
			{
				target.pStats.AddStat(stat, new StatComponentEntry(StatNodeReference.CreateConstMode(value)));
			}
			target.pHealth = target.pObject.AddComponent<HealthComponent>();
			target.pReceiver.Initialize();
			target.pHealth.Initialize_OnCreated(target.pHealth, target.pStats, target.pReceiver, null);
			return target;
		}

		/// <summary>
		/// Builds an owner-less damage effect; a zero duration with step -1 gives one instant hit,
		/// and ignore with owner_id sets the per-owner ignore time.
		/// </summary>
		static DamageEffect Damage(DamageTypesEnum type, float value, float duration = 0f, float step = -1f, bool shield_cancels = false, float ignore = 0f, int owner_id = -1)
		{
			return new DamageEffect(null, type, value, null, Vector2.right, duration, step, false, 1f, 0, shield_cancels, false, DamageRangeEnum.Melee, ignore, owner_id);
		}

		// From the start: in the Cave the guards come at the father and hurt him (his HUD's health bar follows); his
		// sword (the primary attack key) sparks on them and kills them, their globes heal him and their deaths' experience
		// takes him to level 2.
		[Fact]
		public void FatherKillsTheGuardsWhoHurtHimAndTheirDeathsHealAndLevelHimUp()
		{
			BootScene scene = Engine.StartInCave();
			try
			{
				PlayerBase father = GameManagerComponent.sSingleton.GetPlayers()[0];
				Slider health_bar = BootScene.Get<Slider>(BootScene.Get<PlayerHUDComponent[]>(UIParliament.sSingleton, "players_hud_")[0], "health_slider_");
				Priterix.LevelGeneration.KeyMaker.FinishDoorComponent door = Object.FindObjectOfType<Priterix.LevelGeneration.KeyMaker.FinishDoorComponent>();
				// Placing the father below and left of the finish door puts him in reach of the
				// door's guards during the 200 frames.
				Engine.Teleport(father.transform, door.transform.position + new Vector3(-2f, -4f, 0f));
				Engine.Frames(200);
				float hurt = father.pHealth.pPoint;
				float bar = health_bar.value;
				bool sparked = false;
				// Five swings, each one frame of the primary key followed by 80 frames, with a
				// check for a critical spark on every frame instead of once at the end.
				for (int swing = 0; swing < 5; ++swing)
				{
					Input.SetKey(KeyCode.Mouse0, true);
					Engine.Frames(1);
					Input.SetKey(KeyCode.Mouse0, false);
					for (int frame = 0; frame < 80; ++frame)
					{
						Engine.Frames(1);
						sparked |= Object.FindObjectsOfType<Priterix.VFX.HitEffect.CriticalSparkComponent>().Length > 0;
					}
				}

				// Each blow that hits makes its spark at the guard's hit point.
				Assert.True(sparked);
				Assert.True(hurt < 50f);
				// The bar shows health over the maximum of 50, so 35 health shows 0.7; the two are
				// compared to three decimals.
				Assert.Equal(hurt / 50f, bar, 3);
				Assert.Empty(door.GetComponentsInChildren<Priterix.Enemy.Charger>());
				// Health above the level it had after the guards' blows shows that the globes
				// healed him.
				Assert.True(father.pHealth.pPoint > hurt);
				// The session end's healed and damage values count them.
				Assert.True(ProfileDataComponent.sSingleton.pStats.pEachAvatarHealed.GetAvatarHealValue(PlayerCharacterEnum.FATHER) > 0f);
				Assert.True(ProfileDataComponent.sSingleton.pStats.pEachAvatarReceivedDamages.GetAvatarReceivedDamageValue(PlayerCharacterEnum.FATHER, DamageOwnerCategoryEnum.NormalEnemy) > 0f);
				Assert.Equal(20f, StatStaticDataContainer.sSingleton.GetPlayerStat(PlayerCharacterEnum.FATHER, StatEnum.XP).GetValue());
				Assert.Equal(2f, StatStaticDataContainer.sSingleton.GetPlayerStat(PlayerCharacterEnum.FATHER, StatEnum.Level).GetValue());
			}
			finally
			{
				Engine.Quit(scene);
			}
		}

		[Fact]
		public void ShotHitsTheTargetTakesItsHealthAndGoesBackToThePool()
		{
			Engine.NewScene();
			ObjectPool pool = new GameObject("Pool").AddComponent<ObjectPool>();
			Target target = MakeTarget(20f);
			target.pObject.transform.position = new Vector3(3f, 0f, 0f);
			List<bool> deaths = new List<bool>();

			GameObject prefab = new GameObject("Arrow");
			prefab.AddComponent<PooledObjectComponent>();
			prefab.AddComponent<Shootable>();
			prefab.SetActive(false);
			PrefabHandle handle = ScriptableObject.CreateInstance<PrefabHandle>();
			// Through this handle the pool hands out an instance of the inactive arrow prefab.
			handle.Initialize(prefab, true);
			Shootable arrow = pool.AcquireInstance(handle).GetComponent<Shootable>();
			arrow.OnCreatedInitialize(null, null);

			DamageEffectAsset asset = DamageEffectAsset.CreateEffectAsset(0f, -1f, DamageTypesEnum.Physical, 0, false, false, false, DamageRangeEnum.Range);
			// The adapter gives each hit a constant 10 damage from the archer and records whether
			// the hit killed, so one hit that does not kill leaves deaths as a single false.
			EffectAdapterDelegate adapter = EffectUtility.CommonEffectAdapter(new GameObject("Archer").AddComponent<Attacker>(),
				(hit, effect, amount, dead) => deaths.Add(dead), StatNodeReference.CreateConstMode(10f), Vector2.right);
			// ~0 has every bit set, so as the layer mask it leaves out no layer, and the target at
			// x 3 lies on the arrow's path to the right.
			arrow.Shoot(Vector2.zero, Vector2.right, 10f, 0f, 6f, ~0, new EffectAssetPackage(new List<EffectAssetBase> { asset }), adapter);
			Engine.Frames(40);

			// 20 health less one hit of 10 gives 10, which is checked loosely between 8 and 12.
			Assert.InRange(target.pHealth.pPoint, 8f, 12f);
			Assert.Equal(new List<bool> { false }, deaths);
			Assert.False(arrow.gameObject.activeSelf);
			Assert.True(arrow.transform.position.x < 3f);
		}

		[Fact]
		public void ThrownBombHitsOnlyItsLayersOnTheWayAndLands()
		{
			Engine.NewScene();
			Target enemy = MakeTarget(20f);
			enemy.pObject.layer = LayerMask.NameToLayer("EnemyHitable");
			enemy.pObject.transform.position = new Vector3(2f, 0f, 0f);
			// With one second between physical hits on the enemy, the bomb passing over it is
			// expected to cost it one hit of 10, as the asserted range shows.
			Engine.Fill(enemy.pHealth, "m_delayBetweenPhysicalDamages", 1f);
			Target friend = MakeTarget(20f);
			friend.pObject.layer = LayerMask.NameToLayer("PlayerHitable");
			friend.pObject.transform.position = new Vector3(1f, 0f, 0f);

			ThrowableUserData user_data = new ThrowableUserData();
			// A flat movement curve with speed 4, and only the Enemy combat layer is sensitive:
			// the bomb is expected to hit the enemy at x 2 and pass the friend at x 1, which is on
			// the player layer.
			Engine.Fill(user_data, "movement_curve_", AnimationCurve.Constant(0f, 1f, 0f));
			Engine.Fill(user_data, "speed_", 4f);
			Engine.Fill(user_data, "sensible_layers_", new List<CombatLayer> { CombatLayer.Enemy });
			user_data.Initialize();
			Throwable bomb = new GameObject("Bomb").AddComponent<Throwable>();
			bomb.OnCreated_EventHandler(null, null);
			int landed = 0;
			bomb.AddOnLandEvent(() => landed++);
			DamageEffectAsset asset = DamageEffectAsset.CreateEffectAsset(0f, -1f, DamageTypesEnum.Physical, 0, false, false, false, DamageRangeEnum.Range);
			bomb.Initialize(user_data, new EffectAssetPackage(new List<EffectAssetBase> { asset }),
				EffectUtility.CommonEffectAdapter(new GameObject("Goblin").AddComponent<Attacker>(), null, StatNodeReference.CreateConstMode(10f)));
			// Thrown 4 units to the right, the bomb is expected to land exactly once at x 4 and
			// then switch its component off.
			bomb.Throw(Vector2.zero, Vector2.right, 4f);
			Engine.Frames(90);

			Assert.InRange(enemy.pHealth.pPoint, 8f, 12f);
			Assert.Equal(20f, friend.pHealth.pPoint);
			Assert.Equal(1, landed);
			Assert.Equal(new Vector3(4f, 0f, 0f), bomb.transform.position);
			Assert.False(bomb.enabled);
		}

		[Fact]
		public void LastHitKillsOnceAndTheDeadTakeNoMoreDamage()
		{
			Engine.NewScene();
			Target target = MakeTarget(10f);
			int hits = 0, deaths = 0;
			target.pHealth.OnHit += (owner, effect, amount) => hits++;
			target.pHealth.OnDie += (owner, effect, amount) => deaths++;

			// Against 10 health, the 4 is a hit, the 40 kills and still returns true, and the last
			// 4 lands on the dead. hits stays at 1 because the killing blow raises OnDie and not
			// OnHit, and health stops at 0 instead of going negative.
			Assert.True(target.pReceiver.ApplyEffect(Damage(DamageTypesEnum.Magical, 4f)));
			Assert.True(target.pReceiver.ApplyEffect(Damage(DamageTypesEnum.Magical, 40f)));
			target.pReceiver.ApplyEffect(Damage(DamageTypesEnum.Magical, 4f));

			Assert.Equal(1, hits);
			Assert.Equal(1, deaths);
			Assert.False(target.pHealth.pIsAlive);
			Assert.Equal(0f, target.pHealth.pPoint);
		}

		[Fact]
		public void ArmorAndReductionCutPhysicalDamageButAtLeastOneGoesThrough()
		{
			Engine.NewScene();
			Target target = MakeTarget(100f, (StatEnum.Armor, 3f), (StatEnum.PhysicalDamageReduction, 0.5f));

			// 98 fits 10 halved by the 0.5 reduction to 5, less 3 armor, which leaves 2.
			target.pReceiver.ApplyEffect(Damage(DamageTypesEnum.Physical, 10f));
			Assert.Equal(98f, target.pHealth.pPoint);

			// 2 halved is 1, and less 3 armor it falls below zero, so the floor of one point
			// applies and health goes from 98 to 97.
			target.pReceiver.ApplyEffect(Damage(DamageTypesEnum.Physical, 2f));
			Assert.Equal(97f, target.pHealth.pPoint);

			// Armor counts against other damage types too, reduction does not.
			target.pReceiver.ApplyEffect(Damage(DamageTypesEnum.Magical, 10f));
			// 10 less 3 armor takes 7, so health goes from 97 to 90.
			Assert.Equal(90f, target.pHealth.pPoint);
		}

		[Fact]
		public void PoisonHurtsEachStepAndASecondPoisonWaitsForTheFirstToEnd()
		{
			Engine.NewScene();
			Target target = MakeTarget(100f);

			// The first poison hits for 2 at once; while it runs, a second, identical poison is
			// refused with false.
			Assert.True(target.pReceiver.ApplyEffect(Damage(DamageTypesEnum.Poison, 2f, 1f, 0.25f)));
			Assert.Equal(98f, target.pHealth.pPoint);
			Assert.False(target.pReceiver.ApplyEffect(Damage(DamageTypesEnum.Poison, 2f, 1f, 0.25f)));

			// 1.5 seconds covers the whole one-second poison. 92 means four hits of 2 in all, one
			// every 0.25 seconds. After that no damage effect is left, so a new poison is
			// accepted.
			Engine.Frames(15, 0.1f);
			Assert.Equal(92f, target.pHealth.pPoint);
			Assert.False(target.pReceiver.ContainsEffectType(EffectEnum.Damage));
			Assert.True(target.pReceiver.ApplyEffect(Damage(DamageTypesEnum.Poison, 2f, 1f, 0.25f)));
		}

		[Fact]
		public void OneOwnerHitsOnceWithinItsIgnoreTimeAndInvulnerabilityRefusesPhysicalDamage()
		{
			Engine.NewScene();
			Target target = MakeTarget(100f);

			// Owner 7's second hit falls inside its 0.5 second ignore time and is dropped, while
			// owner 8 still hits, so two hits of 5 take 100 to 90. After 0.6 seconds owner 7 hits
			// again, which gives 85.
			target.pReceiver.ApplyEffect(Damage(DamageTypesEnum.Magical, 5f, ignore: 0.5f, owner_id: 7));
			target.pReceiver.ApplyEffect(Damage(DamageTypesEnum.Magical, 5f, ignore: 0.5f, owner_id: 7));
			target.pReceiver.ApplyEffect(Damage(DamageTypesEnum.Magical, 5f, ignore: 0.5f, owner_id: 8));
			Assert.Equal(90f, target.pHealth.pPoint);
			Engine.Frames(6, 0.1f);
			target.pReceiver.ApplyEffect(Damage(DamageTypesEnum.Magical, 5f, ignore: 0.5f, owner_id: 7));
			Assert.Equal(85f, target.pHealth.pPoint);

			// While invulnerable, the target refuses physical damage but takes the poison, 85 to
			// 80; 0.6 seconds later physical damage lands again, 80 to 75.
			target.pHealth.SetInvulnerableForDuration(0.5f);
			Assert.False(target.pReceiver.ApplyEffect(Damage(DamageTypesEnum.Physical, 5f)));
			Assert.True(target.pReceiver.ApplyEffect(Damage(DamageTypesEnum.Poison, 5f)));
			Engine.Frames(6, 0.1f);
			Assert.True(target.pReceiver.ApplyEffect(Damage(DamageTypesEnum.Physical, 5f)));
			Assert.Equal(75f, target.pHealth.pPoint);
		}

		[Fact]
		public void RegenerationHealsOverTimeUpToTheMaximum()
		{
			Engine.NewScene();
			Target target = MakeTarget(10f, (StatEnum.HealthRegeneration, 2f));
			float healed = 0f;
			target.pHealth.OnHealed += (health, amount) => healed += amount;
			// Starting from 5 of 10, two points a second give 7 after one second. By four seconds
			// health stops at the maximum of 10, so healed sums to 5 and not 8.
			target.pHealth.ChangePointByAmount(-5f);

			Engine.Frames(10, 0.1f);
			Assert.Equal(7f, target.pHealth.pPoint, 3);
			Engine.Frames(30, 0.1f);
			Assert.Equal(10f, target.pHealth.pPoint);
			Assert.Equal(5f, healed, 3);
		}

		[Fact]
		public void ShieldTakesTheDamageItCanCancelUntilItBreaks()
		{
			Engine.NewScene();
			Target target = MakeTarget(100f);
			ShieldComponent shield = target.pObject.AddComponent<ShieldComponent>();
			Engine.Fill(shield, "m_point", 10f);
			Engine.Fill(shield, "m_pointMaximum", 10);
			shield.InitializeOnCreated(target.pHealth, 0f, target.pReceiver, null);

			// A cancellable 4 is absorbed: ApplyEffect returns false, health is untouched and the
			// shield drops from 10 to 6.
			Assert.False(target.pReceiver.ApplyEffect(Damage(DamageTypesEnum.Physical, 4f, shield_cancels: true)));
			Assert.Equal(100f, target.pHealth.pPoint);
			Assert.True(shield.IsPointEqualOrLess(6));
			Assert.False(shield.IsPointEqualOrLess(5));

			// Without shield_cancels the shield is passed over and health takes all 4.
			target.pReceiver.ApplyEffect(Damage(DamageTypesEnum.Physical, 4f));
			Assert.Equal(96f, target.pHealth.pPoint);

			// A cancellable 9 against the 6 that remain empties the shield.
			target.pReceiver.ApplyEffect(Damage(DamageTypesEnum.Physical, 9f, shield_cancels: true));
			Assert.True(shield.IsPointEqualOrLess(0));
		}

		[Fact]
		public void PushMovesOnlyWhenStrongerThanTheResistAndSlowsDown()
		{
			Engine.NewScene();
			Target target = MakeTarget(10f, (StatEnum.PushbackResist, 2f));
			target.pObject.AddComponent<Rigidbody2D>();
			MovementComponent movement = target.pObject.AddComponent<MovementComponent>();
			PushComponent push = Engine.Fill(target.pObject.AddComponent<PushComponent>(), "m_stopAcceleration", 10f);
			push.InitializeOnCreated(target.pReceiver, movement, target.pStats);

			// The resist stat is 2. This push has 2 as its last argument and is expected to leave
			// the target at x 0 with the push component off. The next push has 3, switches the
			// component on and ends about a unit to the left, since its force of -5 points against
			// the right.
			target.pReceiver.ApplyEffect(new PushEffect(5f, Vector2.right, false, false, 2));
			Engine.Frames(10);
			Assert.False(push.enabled);
			Assert.Equal(0f, target.pObject.transform.position.x);

			target.pReceiver.ApplyEffect(new PushEffect(-5f, Vector2.right, false, false, 3));
			Assert.True(push.enabled);
			Engine.Frames(60);
			Assert.False(push.enabled);
			Assert.InRange(target.pObject.transform.position.x, -1.5f, -0.5f);
		}

		[Fact]
		public void OverlappingHaltsHoldTheTargetUntilTheLastEnds()
		{
			Engine.NewScene();
			Target target = MakeTarget(10f);
			target.pObject.AddComponent<DestructibleHFSM>().enabled = false;
			Attacker weapon = target.pObject.AddComponent<Attacker>();
			HaltEffectComponent halt = target.pObject.AddComponent<HaltEffectComponent>();
			Engine.Fill(halt, "face_direction_component_", target.pObject.AddComponent<FaceDirectionComponent>());
			// The Attacker goes into the halt's component list, and its enabled flag shows whether
			// the halt holds.
			Engine.Fill(halt, "components_", new List<MonoBehaviour> { weapon });
			halt.InitializeOnCreated(target.pReceiver, target.pStats);

			// Halts of 0.5 and 1 second overlap: at 0.7 seconds the weapon is still off, and at
			// 1.2 it is back on and the halt handler has switched itself off.
			target.pReceiver.ApplyEffect(new HaltEffect(HaltType.Freez, 0.5f, false));
			target.pReceiver.ApplyEffect(new HaltEffect(HaltType.Freez, 1f, false));
			Assert.False(weapon.enabled);
			Engine.Frames(7, 0.1f);
			Assert.False(weapon.enabled);
			Engine.Frames(5, 0.1f);
			Assert.True(weapon.enabled);
			Assert.False(halt.enabled);
		}

		[Fact]
		public void StatusSymbolStaysUntilTheLastExtendingEffectEnds()
		{
			Engine.NewScene();
			Target target = MakeTarget(10f);
			StatusEffectSymbolManager symbols = target.pObject.AddComponent<StatusEffectSymbolManager>();
			target.pObject.AddComponent<StatusEffectHandlerComponent>().InitializeOnCreated(target.pReceiver, symbols);

			// A lone 0.5 second status would end at 0.5 seconds; a second one added at 0.3 seconds
			// with ExtendTime keeps the symbol up at 0.7, and the symbol is gone by 1.0.
			target.pReceiver.ApplyEffect(new StatusEffect(0.5f, StatusEffectSymbolEnum.JohnHeavensGrace, false, StatusEffectAddMode.ExtendTime));
			Engine.Frames(3, 0.1f);
			target.pReceiver.ApplyEffect(new StatusEffect(0.5f, StatusEffectSymbolEnum.JohnHeavensGrace, false, StatusEffectAddMode.ExtendTime));
			Engine.Frames(4, 0.1f);
			Assert.True(symbols.CheckSymbol(StatusEffectSymbolEnum.JohnHeavensGrace));
			Engine.Frames(3, 0.1f);
			Assert.False(symbols.CheckSymbol(StatusEffectSymbolEnum.JohnHeavensGrace));
		}

		[Fact]
		public void SlowAndStatEffectsModifyTheirStatForTheirDuration()
		{
			Engine.NewScene();
			Target target = MakeTarget(10f, (StatEnum.MoveSpeed, 4f), (StatEnum.Damage, 6f), (StatEnum.PoisonDurationMultiplier, 2f));
			target.pObject.AddComponent<SlowEffectComponent>().InitializeOnCreated(target.pReceiver, target.pStats);
			target.pObject.AddComponent<PoisonEffectComponent>().InitializeOnCreated(target.pReceiver, target.pStats);
			target.pObject.AddComponent<StatModifierEffectHandlerComponent>().InitializeOnCreated(target.pReceiver, target.pStats);

			// The slow halves MoveSpeed from 4 to 2, the poison halves Damage from 6 to 3, and the
			// stat effect adds 1 to maximum health, from 10 to 11; each of the three lasts 0.5
			// seconds.
			target.pReceiver.ApplyEffect(new SlowEffect(0.5f, new StatModifier(StatModifierType.Multiplying, 0.5f)));
			target.pReceiver.ApplyEffect(new PoisonEffect(0.5f, new StatModifier(StatModifierType.Multiplying, 0.5f)));
			target.pReceiver.ApplyEffect(new StatModifierEffect(0.5f, new StatModifier(StatModifierType.Additive, 1f), StatEnum.HealthMaximum));
			Assert.Equal(2f, target.pStats.FindStat(StatEnum.MoveSpeed).GetValue());
			Assert.Equal(3f, target.pStats.FindStat(StatEnum.Damage).GetValue());
			Assert.Equal(11, target.pHealth.GetMaxHealthValue());

			// The poison lasts twice as long through the multiplier stat.
			Engine.Frames(7, 0.1f);
			Assert.Equal(4f, target.pStats.FindStat(StatEnum.MoveSpeed).GetValue());
			Assert.Equal(10, target.pHealth.GetMaxHealthValue());
			Assert.Equal(3f, target.pStats.FindStat(StatEnum.Damage).GetValue());
			// After 1.2 seconds the poison's doubled second has run out and Damage is back to 6.
			Engine.Frames(5, 0.1f);
			Assert.Equal(6f, target.pStats.FindStat(StatEnum.Damage).GetValue());
		}
	}
}
