// The champions of the game's first scene and their prefabs, built in code the way the engine's loader builds them from
// the scene and prefab files.
using System.Collections.Generic;
using UnityEngine;
using Valrarel;
using Valrarel.Data;
using Valrarel.Events;
using Valrarel.Handle;
using Valrarel.Pool;
using Priterix.Champion;
using Priterix.Champion.PoisonPoolPower;
using Priterix.Effect;
using Priterix.Enemy;
using Priterix.Loot;
using Priterix.Morta;
using Priterix.Stat;
using Priterix.Weapon;

namespace Priterix.Boot
{
	public partial class BootScene
	{
		#region Champions
		private PrefabHandle champion_charger_;

		// A charger as the Cave's spawn areas hold it: one that they may make a champion.
		public PrefabHandle pChampionCharger
		{
			get { return champion_charger_; }
		}

		// What the boot scene's managers hold for champions: the indicator, one power for each champion, and the Cave's
		// one set of champions: a green one whose modifier doubles its health and damage (and its death's experience),
		// with the poison pool power, whose pools hurt by 10; the tutorial's elite claw is the same champion, whose loot
		// is sure (the tutorial's shrine asks for a soul from it).
		private void BootDataForChampions(Transform managers)
		{
			ChampionStaticDataContainer container = managers.gameObject.AddComponent<ChampionStaticDataContainer>();
			GameObject indicator = Prefab(managers, "Champion indicator");
			indicator.AddComponent<PooledObjectComponent>();
			Fill(container, "champion_indicator_", PooledHandle(indicator));
			Fill(container, "power_chances_", new List<float> { 1f });
			GameObject skull = Prefab(managers, "Champion skull destroy");
			skull.AddComponent<PooledObjectComponent>();
			skull.AddComponent<SpriteRenderer>();
			ChampionData cave = new ChampionData()
			{
				championType = ChampionStaticDataContainer.ChampionType.Elite,
				StatModifer = ChampionModifierPrefab(managers, "Champion modifier", 0.5f),
				chance = 1f,
				color_ = Color.green,
				skull_sprite_ = BlankSprite(8),
				skull_destroy_vfx_ = PooledHandle(skull),
				powers = new List<PrefabHandle> { PoisonPoolPowerPrefab(managers, 10f) }
			};
			MortaPlaceChampionPowerPair place = new MortaPlaceChampionPowerPair();
			Fill(Fill(place, "pair1_", MortaPlacesEnum.Cave), "pair2_", new List<ChampionData> { cave });
			MortaPlaceChampionPowerPair tutorial = new MortaPlaceChampionPowerPair();
			ChampionData elite = cave;
			elite.StatModifer = ChampionModifierPrefab(managers, "Elite champion modifier", 1f);
			Fill(Fill(tutorial, "pair1_", MortaPlacesEnum.Tutorial), "pair2_", new List<ChampionData> { elite });
			Fill(container, "chapterChampionData_", new List<MortaPlaceChampionPowerPair> { place, tutorial });
			champion_charger_ = ChampionableCharger(managers);
		}

		// The champion modifier's prefab: the stat modifiers that it puts on its enemy, and the champion's loot (a resource
		// at the given chance: the Cave's champions drop it at one in two, sure with the relic of fortune's doubled luck).
		private PrefabHandle ChampionModifierPrefab(Transform parent, string name, float loot_chance)
		{
			GameObject root = Prefab(parent, name);
			root.AddComponent<PooledObjectComponent>();
			ChampionModifier modifier = root.AddComponent<ChampionModifier>();
			foreach (string field in new[] { "hpModifier", "dmgModifier", "deathXpReward" })
			{
				Fill(modifier, field, new StatModifier(StatModifierType.Multiplying, 2f));
			}
			foreach (string field in new[] { "moveSpeedModifier", "pushbackModifier", "hitCancelModifier", "poisonDurationModifier", "haltDurationModifier" })
			{
				Fill(modifier, field, new StatModifier(StatModifierType.Multiplying, 1f));
			}
			Fill(modifier, "lootDropChampion", ResourceDrops(loot_chance));
			return PooledHandle(root);
		}

		// The poison pool power's prefab, whose handle gives each power its damage: every two seconds it puts a pool under
		// its enemy's seen target.
		private PrefabHandle PoisonPoolPowerPrefab(Transform parent, float damage)
		{
			GameObject root = Prefab(parent, "Poison pool power");
			root.AddComponent<PooledObjectComponent>();
			Fill(Fill(root.AddComponent<PoisonPoolPower>(), "acidPool", PoisonPoolPrefab(parent)), "createPoisonInterval", 2f);
			ChampionPowerPrefabHandleAsset handle = ScriptableObject.CreateInstance<ChampionPowerPrefabHandleAsset>();
			handle.name = root.name;
			handle.Initialize(root, true);
			SerializableStatAsset damage_stat = ScriptableObject.CreateInstance<SerializableStatAsset>();
			Fill(damage_stat, "default_value_", StatNodeReference.CreateConstMode(damage));
			return Fill(handle, "damageStats", damage_stat);
		}

		// A poison pool: its clips start it, then (at the damage clip's start) enable its weapon, which hurts the players
		// in a unit around it, for three seconds; its end clip sends it back to the pool.
		private PrefabHandle PoisonPoolPrefab(Transform parent)
		{
			GameObject root = Prefab(parent, "Poison pool");
			PooledObjectComponent pooled = root.AddComponent<PooledObjectComponent>();
			Animator animator = root.AddComponent<Animator>();
			AnimatorOverrideController clips = new AnimatorOverrideController();
			clips["Start"] = PoolClip("Start", 0.5f, "Damage", 0.5f);
			clips["Damage"] = PoolClip("Damage", 1f, "MeleeWeaponEnable", 0.1f);
			clips["End"] = PoolClip("End", 0.5f, "End", 0.5f);
			animator.runtimeAnimatorController = clips;
			CircleWeaponComponent weapon = Fill(Fill(root.AddComponent<CircleWeaponComponent>(), "circle_radius_", 1f), "sensible_layers_", new List<CombatLayer> { CombatLayer.Player });
			Fill(weapon, "effect_package_", new EffectAssetPackage(new List<EffectAssetBase> { DamageEffectAsset.CreateEffectAsset(0f, -1f, DamageTypesEnum.Poison, 0, false, false, false, DamageRangeEnum.Range) }));
			PoisonPool pool = Fill(Fill(Fill(root.AddComponent<PoisonPool>(), "weapon_", weapon), "animator_", animator), "active_time_", 3f);
			Get<ValrarelEvent>(pooled, "on_created_").AddTarget(new ValrarelEventTarget(pool, "Pool_OnCreated_EventHandler"));
			Get<ValrarelEvent>(pooled, "on_acquired_").AddTarget(new ValrarelEventTarget(pool, "Pool_OnAcquired_EventHandler"));
			return PooledHandle(root);
		}

		private static AnimationClip PoolClip(string name, float length, string event_name, float event_time)
		{
			AnimationClip clip = new AnimationClip() { name = name };
			clip.SetCurve("", typeof(Transform), "localScale.x", AnimationCurve.Linear(0f, 1f, length, 1f));
			clip.AddEvent(new AnimationEvent() { time = event_time, functionName = event_name });
			return clip;
		}

		// The charger's prefab with what a champion needs.
		private PrefabHandle ChampionableCharger(Transform parent)
		{
			return Championable(ChargerPrefab(parent), parent);
		}

		// An enemy's prefab with what a champion needs: the stats that the champion modifier changes, a loot dropper,
		// the champion's visual effect (its body's stroke and a skull), and its release by the pool.
		private PrefabHandle Championable(PrefabHandle handle, Transform parent)
		{
			GameObject root = handle.GetNormalPrefab();
			StatComponent stats = root.GetComponent<StatComponent>();
			foreach (StatEnum stat in new[] { StatEnum.HitCancelResist, StatEnum.PushbackResist, StatEnum.HaltDurationModifier, StatEnum.PoisonDurationMultiplier })
			{
				stats.AddStat(stat, new StatComponentEntry(StatNodeReference.CreateConstMode(stat == StatEnum.HitCancelResist || stat == StatEnum.PushbackResist ? 0f : 1f)));
			}
			Fill(root.AddComponent<LootDropperComponent>(), "drop_paramters_chance_", new List<LootDropParametersChance>());
			GameObject flame = Prefab(parent, "Champion flame");
			flame.AddComponent<PooledObjectComponent>();
			flame.AddComponent<SpriteRenderer>();
			GameObject effect = new GameObject("Champion visual effect");
			effect.transform.SetParent(root.transform, false);
			ChampionGeneralVisualEffectComponent visual = effect.AddComponent<ChampionGeneralVisualEffectComponent>();
			visual.enabled = false;
			GameObject skull = new GameObject("Skull");
			skull.transform.SetParent(effect.transform, false);
			skull.SetActive(false);
			Fill(Fill(visual, "effect_", PooledHandle(flame)), "spawn_interval_", new RangeValue(0.5f, 0.5f));
			Fill(Fill(visual, "stroke_pulse_", AnimationCurve.Linear(0f, 1f, 1f, 1f)), "spawn_chance_", AnimationCurve.Linear(0f, 1f, 1f, 1f));
			Fill(visual, "affected_stroke_components_", new[] { root.GetComponentInChildren<MaterialPropertyBlockSetterComponent>(true) });
			Fill(Fill(Fill(visual, "particle_renderers_", new SpriteRenderer[0]), "particle_animators_", new Animator[0]), "skull_", skull.AddComponent<SpriteRenderer>());
			Fill(visual, "spawn_area_", new Rect(0f, 0f, 1f, 1f));
			Fill(root.GetComponent<EnemyBase>(), "champion_visual_effect_", visual);
			return handle;
		}
		#endregion
	}
}
