using UnityEngine;
using Valrarel.Data;
using Priterix.AI;
using Priterix.Animation;
using Priterix.Effect;
using Priterix.Enemy;
using Priterix.Stat;
using Priterix.Weapon;
using ZenraRen;
using Xunit;

namespace Priterix.Tests
{
	public class EnemyTests
	{
		class Attacker : MonoBehaviour, ISeekable, IDamageOwner
		{
			public SeekableType GetSeekableType() { return SeekableType.Player; }
			public bool GetIsSeekableNow() { return true; }
			public Transform GetMoveTransform() { return transform; }
			public Transform GetHitTransform() { return transform; }
			public float GetAgroModifier() { return 1f; }
			public void NotifyBeingTargeted(bool state) { }
			public DamageOwnerCategoryEnum GetOwnerType() { return DamageOwnerCategoryEnum.Player; }
			public MonoBehaviour GetMainComponent() { return this; }
		}

		static DamageEffect Hit(IDamageOwner owner, float damage)
		{
			return new DamageEffect(owner, DamageTypesEnum.Physical, damage, null, Vector2.right, 0f, 0f, false, 1f, 1, false, false, DamageRangeEnum.Melee, 0f, -1);
		}

		// A charger put together as its prefab is, the way a spawner acquires and starts it.
		static Charger BuildCharger(Vector3 position)
		{
			GameObject root = new GameObject("Charger");
			root.SetActive(false);
			root.transform.position = position;
			GameObject body = new GameObject("Body");
			body.transform.SetParent(root.transform, false);
			SpriteRenderer visual = body.AddComponent<SpriteRenderer>();
			visual.sprite = Sprite.Create(new Texture2D(32, 32), new Rect(0f, 0f, 32f, 32f), new Vector2(0.5f, 0.5f));
			body.AddComponent<Animator>();
			body.AddComponent<AnimationEventToHFSMComponent>();
			body.AddComponent<ScreenVisibilityComponent>();
			StatComponent stats = root.AddComponent<StatComponent>();
			foreach (StatEnum stat in new[] { StatEnum.HealthMaximum, StatEnum.HealthRegeneration, StatEnum.MoveSpeed, StatEnum.SpeedFactor, StatEnum.PrimaryAttackSpeed })
			{
				stats.AddStat(stat, new StatComponentEntry(StatNodeReference.CreateConstMode(stat == StatEnum.HealthMaximum ? 50f : 1f)));
			}
			Engine.Fill(root.AddComponent<ChargerHFSM>(), "initialize_mode_", Valrarel.ActivationModeEnum.Manual);
			root.AddComponent<HealthComponent>();
			root.AddComponent<PushComponent>();
			EnemySenseComponent sense = root.AddComponent<EnemySenseComponent>();
			Engine.Fill(sense, "in_sense_event_", new Valrarel.EnumInt(Priterix_Event.Common_Enter_Sense));
			Engine.Fill(sense, "not_in_sense_event_", new Valrarel.EnumInt(Priterix_Event.Common_Leave_Sense));
			Engine.Fill(sense, "can_see_player_layer_mask", (LayerMask)(-1));
			root.AddComponent<MovementComponent>();
			Engine.Fill(root.AddComponent<FaceDirectionComponent>(), "body_", body.transform);
			root.AddComponent<StatModifierEffectHandlerComponent>();
			root.AddComponent<SlowEffectComponent>();
			root.AddComponent<PoisonEffectComponent>();
			EffectReceiver receiver = Engine.Fill(root.AddComponent<EffectReceiver>(), "applicable_effect_types_", new System.Collections.Generic.List<EffectEnum> { EffectEnum.Damage });
			Engine.Fill(root.AddComponent<EffectVisualizerComponent>(), "m_effectReceiver", receiver);
			Charger charger = root.AddComponent<Charger>();
			Engine.Fill(charger, "visual_", visual);
			Engine.Fill(charger, "animator_", body.GetComponent<Animator>());
			Engine.Fill(charger, "reach_distance_", new Valrarel.RangeValue(1f, 1f));
			Engine.Fill(charger, "stand_duration_range_", new Valrarel.RangeValue(0.5f, 0.5f));
			Engine.Fill(charger, "move_duration_range_", new Valrarel.RangeValue(0.5f, 0.5f));
			Engine.Fill(charger, "effect_receivers_", new System.Collections.Generic.List<EffectReceiver> { receiver });
			charger.m_attackMeleeWeapon = new GameObject("Weapon").AddComponent<CircleWeaponComponent>();
			root.SetActive(true);
			charger.Initialize();
			return charger;
		}

		[Fact]
		public void ChargerWakesWhenSeenAndGoesForThePlayerInSense()
		{
			Engine.NewScene();
			new GameObject("Seek manager").AddComponent<SeekManagerComponent>();
			Camera camera = new GameObject("Camera").AddComponent<Camera>();
			camera.orthographic = true;
			camera.orthographicSize = 10f;
			camera.transform.position = new Vector3(0f, 0f, -10f);
			Charger charger = BuildCharger(new Vector3(40f, 0f, 0f));
			Engine.Frames(3);
			Assert.DoesNotContain("Main", charger.pHFSM.pHFSM.GetActiveStateNames());

			charger.transform.position = new Vector3(2f, 0f, 0f);
			Engine.Frames(3);
			Assert.Contains("Out of Sense", charger.pHFSM.pHFSM.GetActiveStateNames());

			Attacker player = new GameObject("Player").AddComponent<Attacker>();
			player.transform.position = new Vector3(-4f, 0f, 0f);
			player.gameObject.AddComponent<CircleCollider2D>().radius = 0.5f;
			SeekManagerComponent.sSingleton.AddSeekable(player);
			Engine.Frames(60);
			Assert.Contains("Move To Player", charger.pHFSM.pHFSM.GetActiveStateNames());
			Assert.True(charger.transform.position.x < 2f);
		}

		[Fact]
		public void EnemyAgroGrowsWithEachHitFromTheSameAttacker()
		{
			Engine.NewScene();
			new GameObject("Seek manager").AddComponent<SeekManagerComponent>();
			Charger charger = BuildCharger(new Vector3(40f, 0f, 0f));
			EnemySenseComponent sense = charger.pEnemySenseComponent;
			Attacker first = new GameObject("First").AddComponent<Attacker>();
			Attacker second = new GameObject("Second").AddComponent<Attacker>();

			// The handler the sense component hooks on the enemy's health hits.
			sense.OnHit_EventHandler(charger.pHealthComponent, Hit(first, 5f), 5f);
			sense.OnHit_EventHandler(charger.pHealthComponent, Hit(first, 5f), 5f);
			sense.OnHit_EventHandler(charger.pHealthComponent, Hit(second, 5f), 5f);

			Assert.Equal(2, sense.pAgros.Count);
			Assert.Same(first, sense.pAgros[0].pPair1);
			Assert.Equal(2f * EnemySenseComponent.kAgroStep, sense.pAgros[0].pPair2);
			Assert.Equal(EnemySenseComponent.kAgroStep, sense.pAgros[1].pPair2);

			// Both attackers have agro, neither is within reach: the one that hit harder wins over the nearer one.
			first.transform.position = new Vector3(46f, 0f, 0f);
			second.transform.position = new Vector3(40.5f, 0f, 0f);
			TargetForSeekComparison agroed = SeekManagerComponent.sSingleton.AgroedMostNearTargetComparison(charger);
			Assert.Equal(-1, agroed(second, first));
		}
	}
}
