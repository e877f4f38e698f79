// The passive divine relics that drops hand out (the loot data's divine relics), and the player HUD's data that shows
// them, built in code the way the engine's loader builds them from the game's prefab files and data assets.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Valrarel;
using Valrarel.Data;
using Valrarel.Events;
using Valrarel.FMOD;
using Valrarel.Handle;
using Valrarel.Pool;
using Plugins.Physics;
using Priterix.AI;
using Priterix.Animation;
using Priterix.DivineRelic;
using Priterix.Effect;
using Priterix.Loot;
using Priterix.Stat;
using Priterix.UI;
using Priterix.Weapon;
using ZenraRen;

namespace Priterix.Boot
{
	public partial class BootScene
	{
		#region Divine relics
		// The relics a drop of the divine relic type draws from (those that no player holds yet), each a prefab and its item:
		// the relic of might adds 20 to its player's primary attack damage; the relic of fortune doubles his luck; the relic
		// of frailty halves the enemies' health (the stat data's enemies' health multiplier is its stat); the thorn relic
		// hurts the enemies within a unit and a half of its player every 0.3 seconds, with half his primary attack damage;
		// the relic of sloth slows an enemy that its player hurts, at one hit in five, to half its speed for two seconds; the
		// relic of vengeance hurts each enemy on screen, with half its player's primary attack damage, when he is hurt or dies.
		// The HUD's data holds the passive relics' HUD element, its icon.
		private LootStaticDataContainer RelicData(LootStaticDataContainer loot)
		{
			Transform parent = loot.transform;
			List<GuidPrefabHandleAsset> relics = new List<GuidPrefabHandleAsset>();

			StatUPDivineRelic might = PassiveRelic<StatUPDivineRelic>(parent, "Relic of might", "Your strikes hit harder");
			Fill(might, "modifier_", new StatEnumModifier(StatEnum.PrimaryAttackDamage, new StatModifier(StatModifierType.Additive, 20f)));
			GameObject glow = Prefab(parent, "Relic of might glow");
			glow.AddComponent<PooledObjectComponent>();
			Fill(might, "VisualObjectHandle_", PooledHandle(glow));
			relics.Add(RelicItem(parent, might));

			relics.Add(RelicItem(parent, PassiveRelic<LootDropChanceUpDivineRelic>(parent, "Relic of fortune", "Enemies drop more loot")));

			SerializableStatAsset enemies_health = ScriptableObject.CreateInstance<SerializableStatAsset>();
			enemies_health.name = "Enemies health factor";
			Fill(enemies_health, "default_value_", StatNodeReference.CreateConstMode(1f));
			Fill(loot.GetComponent<StatStaticDataContainer>(), "enemies_health_multiplier_stat_", StatNodeReference.CreateRecursiveMode(enemies_health));
			EnemiesHealthDownDivineRelic frailty = PassiveRelic<EnemiesHealthDownDivineRelic>(parent, "Relic of frailty", "Enemies are weaker");
			relics.Add(RelicItem(parent, Fill(Fill(frailty, "enemies_health_factor_stat_", enemies_health), "enemies_health_multiplier_", 0.5f)));

			GameObject thorns = Prefab(parent, "Thorns");
			thorns.AddComponent<CircleWeaponComponent>();
			Arm(thorns, CombatLayer.Enemy, 1.5f);
			ContactDamageComponent contact = thorns.AddComponent<ContactDamageComponent>();
			Fill(Fill(contact, "damageMultiplier", StatNodeReference.CreateConstMode(0.5f)), "push_speed_stat_", StatNodeReference.CreateConstMode(0f));
			ContactDamageDivineRelic thorn_relic = PassiveRelic<ContactDamageDivineRelic>(parent, "Thorn relic", "Enemies near you get hurt");
			thorn_relic.contactDamageObject = thorns;
			relics.Add(RelicItem(parent, thorn_relic));

			SlowEffectAsset slow = ScriptableObject.CreateInstance<SlowEffectAsset>();
			Fill(Fill(slow, "duration_", 2f), "speedModifier_", new StatModifier(StatModifierType.Multiplying, 0.5f));
			SlowDownEnemyDivineRelic sloth = PassiveRelic<SlowDownEnemyDivineRelic>(parent, "Relic of sloth", "Your strikes slow enemies down");
			relics.Add(RelicItem(parent, Fill(sloth, "m_effectPackage", new EffectAssetPackage(new List<EffectAssetBase> { slow }))));
			CombatPetDivineRelic companion = PassiveRelic<CombatPetDivineRelic>(parent, "Relic of the hound", "A hound fights at your side");
			relics.Add(RelicItem(parent, Fill(companion, "pet_prefab_handle_", CombatPetPrefab(parent))));
			LootGathererPetDivineRelic gatherer = PassiveRelic<LootGathererPetDivineRelic>(parent, "Relic of the gatherer", "A sprite gathers the crystals");
			relics.Add(RelicItem(parent, Fill(gatherer, "petTransform", GathererPet(gatherer.transform))));
			crystal_ = Crystal(parent);
			crystal_throw_ = Get<PrefabHandle>(loot, "health_globe_throw_handle_");
			DamageEnemiesOnScreenDivineRelic vengeance = PassiveRelic<DamageEnemiesOnScreenDivineRelic>(parent, "Relic of vengeance", "Your wounds hurt the enemies in sight");
			relics.Add(RelicItem(parent, Fill(Fill(vengeance, "m_effectPackage", Damage(DamageRangeEnum.Range)), "damage_multiplier_", 0.5f)));
			Fill(loot, "divine_relics_prefab_handle_", relics);

			GameObject element = Prefab(parent, "Passive relic HUD element");
			element.AddComponent<RectTransform>();
			element.AddComponent<PooledObjectComponent>();
			Fill(element.AddComponent<PassiveDivineRelicHUDElementComponent>(), "image_", element.AddComponent<Image>());
			Fill(parent.gameObject.AddComponent<HUDStaticDataContainer>(), "divine_relic_prefab_", PooledHandle(element));
			return loot;
		}

		// The combat pet that the relic of the hound brings: a melee pet that keeps within a unit and a half of its player,
		// sees the enemies within eight units, runs to them and bites those within a unit, once a second, with half its
		// player's base damage; further than ten units from him it comes back, further than fifteen it appears beside
		// him again. Its body's clips tell its HFSM when its appearing and its bite end, and the bite's middle swings its
		// weapon.
		private PrefabHandle CombatPetPrefab(Transform parent)
		{
			GameObject root = Prefab(parent, "Hound");
			root.AddComponent<PooledObjectComponent>();
			root.AddComponent<Rigidbody2D>();
			root.AddComponent<CircleCollider2D>().isTrigger = true;
			GameObject body = new GameObject("Body");
			body.transform.SetParent(root.transform, false);
			body.AddComponent<SpriteRenderer>().sprite = BlankSprite(16);
			Animator animator = body.AddComponent<Animator>();
			AnimatorOverrideController clips = new AnimatorOverrideController();
			foreach (string name in new[] { "Respawn", "Stand", "Move", "Attack" })
			{
				AnimationClip clip = new AnimationClip() { name = name };
				clip.SetCurve("", typeof(Transform), "localScale.x", AnimationCurve.Linear(0f, 1f, 0.5f, 1f));
				if (name == "Attack")
				{
					clip.AddEvent(new AnimationEvent() { time = 0.25f, functionName = "PushNotification", intParameter = (int)Priterix_NotificationsEnum.WEAPON_SWING });
				}
				if (name == "Respawn" || name == "Attack")
				{
					clip.AddEvent(new AnimationEvent() { time = 0.5f, functionName = "PushEventPet", intParameter = (int)(name == "Respawn" ? PetProject_EventsEnum.RESPAWN_COMPLETED : PetProject_EventsEnum.ATTACK_END) });
				}
				clips[name] = clip;
			}
			animator.runtimeAnimatorController = clips;
			body.AddComponent<AnimationEventToHFSMComponent>();
			Clock(animator, TimeType.Game);
			GameObject weapon = new GameObject("Weapon");
			weapon.transform.SetParent(root.transform, false);
			weapon.AddComponent<CircleWeaponComponent>();
			Arm(root, CombatLayer.Enemy, 1f);
			root.AddComponent<MovementComponent>();
			Fill(root.AddComponent<FaceDirectionComponent>(), "body_", body.transform);
			EnemySenseComponent sense = root.AddComponent<EnemySenseComponent>();
			Fill(Fill(sense, "seek_types_", new[] { SeekableType.Enemy }), "add_agro_callback_", false);
			Fill(Fill(sense, "in_sense_event_", new EnumInt((int)PetProject_EventsEnum.ATTACK_START)), "not_in_sense_event_", new EnumInt((int)PetProject_EventsEnum.ATTACK_STOP));
			Fill(sense, "can_see_player_layer_mask", (LayerMask)(1 << LayerMask.NameToLayer("PlayerHitable") | 1 << LayerMask.NameToLayer("EnemyHitable") | 1 << LayerMask.NameToLayer("ObstacleHigh") | 1 << LayerMask.NameToLayer("ObstacleLow")));
			CombatPetHFSM hfsm = Fill(root.AddComponent<CombatPetHFSM>(), "initialize_mode_", ActivationModeEnum.AtStart);
			Fill(Fill(Fill(hfsm, "player_reach_distance_", 1.5f), "recall_distance_", 10f), "enemy_reach_distance_", 1f);
			Fill(Fill(Fill(hfsm, "move_speed_", 5f), "Attack_Enemy_damage_multiplier_", 0.5f), "StunAttack_halt_duration_", StatNodeReference.CreateConstMode(1f));
			Fill(Fill(hfsm, "summon_back_distance_", 15f), "recall_reach_distance_", 1.5f);
			CombatPet pet = root.AddComponent<CombatPet>();
			Fill(Fill(Fill(pet, "pet_type_", PetType.Melee), "combatSenseRange", 8f), "time_between_attacks_", 1f);
			Fill(Fill(Fill(pet, "move_component_", root.GetComponent<MovementComponent>()), "sense_component_", sense), "hfsm_", hfsm);
			return PooledHandle(root);
		}

		// The loot gatherer that the relic of the gatherer holds, off until its relic is taken: it keeps within two units of its
		// player, sees the resources within ten units, goes to the nearest at five units a second and gathers it (its trigger).
		private LootGathererPet GathererPet(Transform relic)
		{
			GameObject root = new GameObject("Loot gatherer");
			root.transform.SetParent(relic, false);
			root.SetActive(false);
			root.AddComponent<Rigidbody2D>();
			root.AddComponent<CircleCollider2D>().isTrigger = true;
			root.AddComponent<SpriteRenderer>().sprite = BlankSprite(16);
			root.AddComponent<MovementComponent>();
			Fill(root.AddComponent<lootgatherer>(), "initialize_mode_", ActivationModeEnum.AtStart);
			return root.AddComponent<LootGathererPet>();
		}

		// The crystal, a resource that the spitter worms drop (a dropper's specific loot, thrown along the health globe's
		// arc): whoever steps onto it gathers it (its trigger), and it goes back to the pool.
		private PrefabHandle crystal_, crystal_throw_;

		private PrefabHandle Crystal(Transform parent)
		{
			GameObject prefab = Prefab(parent, "Crystal");
			prefab.AddComponent<PooledObjectComponent>();
			prefab.AddComponent<SpriteRenderer>().sprite = BlankSprite(16);
			prefab.AddComponent<CircleCollider2D>().isTrigger = true;
			ResourceComponent crystal = Fill(Fill(prefab.AddComponent<ResourceComponent>(), "value_", 1), "collect_fmod_event_", new FMODEvent());
			Get<ValrarelEvent>(prefab.AddComponent<TriggerComponent>(), "on_enter_").AddTarget(new ValrarelEventTarget(crystal, "Trigger_OnEnter"));
			return PooledHandle(prefab);
		}

		private LootDropperComponent CrystalDropper(LootDropperComponent dropper)
		{
			Fill(Fill(dropper, "drop_specific_loot_", true), "specific_loot_handle_", crystal_);
			return Fill(Fill(dropper, "specific_loot_throw_handle_", crystal_throw_), "specific_loot_chance_", StatNodeReference.CreateConstMode(1f));
		}

		// A passive relic's prefab: its title and description, which the screen shows when it is taken, and its HUD icon (a
		// blank sprite).
		private T PassiveRelic<T>(Transform parent, string title, string description) where T : PassiveDivineRelicBase
		{
			T relic = RelicPrefab<T>(parent, title);
			relic.m_title = title;
			relic.m_description = description;
			return Fill(relic, "hud_icon_", BlankSprite(16));
		}
		#endregion
	}
}
