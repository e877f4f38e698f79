// The playable characters' prefabs, built in code the way the engine's loader builds them from the prefab files.
using System;
using System.Collections.Generic;
using UnityEngine;
using Valrarel;
using Valrarel.Data;
using Valrarel.Handle;
using Valrarel.Pool;
using Priterix.Animation;
using Priterix.DivineRelic;
using Priterix.Effect;
using Priterix.Player;
using Priterix.Player.AI;
using Priterix.Player.Input;
using Priterix.Rune;
using Priterix.Stat;
using Priterix.UI;
using Priterix.Utilities;
using ZenraRen;

namespace Priterix.Boot
{
	public partial class BootScene
	{
		// Each character's prefab, by its PlayerCharacterEnum.
		private PrefabHandle[] CharacterPrefabs(Transform parent)
		{
			PrefabHandle[] players = new PrefabHandle[kCharacters.Length];
			players[(int)PlayerCharacterEnum.FATHER] = CharacterPrefab<Father, FatherHFSM>(parent, new[] { Rune(RuneTypeEnum.JohnShieldUsesStaminaButIgnoreAllDamage, "energy_use"),
				Rune(RuneTypeEnum.JohnShieldBlockingStunsTarget, "stun_duration"), Rune(RuneTypeEnum.JohnPrimaryAttackLessDmgStaminaDrain, "drain_amount"),
				Rune(RuneTypeEnum.JohnPrimaryAttackDividedByNoEnemies, "bonus_value"), Rune(RuneTypeEnum.JohnPrimaryAttackMagicalAttacks, "bonus_multiplier_value", "magic_use"),
				Rune(RuneTypeEnum.JohnPrimaryAttackBonusNoOfEnemiesHit, "base_value", "bonus_value"), Rune(RuneTypeEnum.JohnShieldDashFireTrail, "duration"),
				Rune(RuneTypeEnum.JohnShieldSlamFire, "duration"), Rune(RuneTypeEnum.JohnSwordFallStun, "stun_duration"), Rune(RuneTypeEnum.JohnPrimaryAttackBleed),
				Rune(RuneTypeEnum.JohnPrimaryAttackPushback), Rune(RuneTypeEnum.JohnSwordFallBiggerRange) }, typeof(StatusEffectSymbolManager), typeof(StatusEffectHandlerComponent));
			players[(int)PlayerCharacterEnum.COUSIN] = CharacterPrefab<Cousin, CousinHFSM>(parent, new RuneData[0]);
			return players;
		}

		// A character's prefab: its body and parts, stats, input controller and ability packages (all unlocked), and the
		// parts of its own that the character reads.
		public static PrefabHandle CharacterPrefab<TPlayer, THFSM>(Transform parent, RuneData[] runes, params Type[] parts) where TPlayer : PlayerBase where THFSM : HFSMComponent
		{
			GameObject holder = new GameObject(typeof(TPlayer).Name + " (prefab)");
			holder.transform.SetParent(parent);
			holder.SetActive(false);
			GameObject root = new GameObject(typeof(TPlayer).Name);
			root.transform.SetParent(holder.transform);
			GameObject body = new GameObject("Body");
			body.transform.SetParent(root.transform, false);
			Animator animator = body.AddComponent<Animator>();
			body.AddComponent<AnimationEventToHFSMComponent>();
			// The character's death animation tells its HFSM when it ends.
			AnimationClip die = new AnimationClip() { name = "Die" };
			die.SetCurve("", typeof(Transform), "localScale.x", AnimationCurve.Linear(0f, 1f, 1f, 1f));
			die.AddEvent(new AnimationEvent() { time = 1f, functionName = "PushEvent", intParameter = (int)Priterix_EventsEnum.ANIMATION_END });
			AnimatorOverrideController clips = new AnimatorOverrideController();
			clips["Die"] = die;
			animator.runtimeAnimatorController = clips;
			root.AddComponent<PooledObjectComponent>();
			root.AddComponent<CircleCollider2D>().radius = 0.5f;
			root.AddComponent<Rigidbody2D>();
			StatComponent stats = root.AddComponent<StatComponent>();
			foreach (StatEnum stat in new[] { StatEnum.HealthMaximum, StatEnum.MoveSpeed, StatEnum.PrimaryAttackSpeed, StatEnum.SecondaryAttackSpeed,
				StatEnum.PrimaryAttackDamage, StatEnum.PrimaryAttackPushSpeed, StatEnum.EnergyPointMax, StatEnum.EnergyRegenSpeedFactor, StatEnum.EnergyUseSpeedFactor })
			{
				stats.AddStat(stat, new StatComponentEntry(StatNodeReference.CreateConstMode(stat == StatEnum.HealthMaximum ? 50f : 4f)));
			}
			Fill(root.AddComponent<THFSM>(), "initialize_mode_", ActivationModeEnum.Manual);
			root.AddComponent<HealthComponent>();
			root.AddComponent<MovementComponent>();
			root.AddComponent<PushComponent>();
			root.AddComponent<StatModifierEffectHandlerComponent>();
			root.AddComponent<RuneManagerComponent>();
			root.AddComponent<DivineRelicContainerComponent>();
			root.AddComponent<InGameInteractionManager>();
			StaminaComponent stamina = root.AddComponent<StaminaComponent>();
			Fill(stamina, "maxEnergyStat", Fill(ScriptableObject.CreateInstance<SerializableStatAsset>(), "default_value_", StatNodeReference.CreateConstMode(4f)));
			Fill(stamina, "m_regenSpeedStat", Fill(ScriptableObject.CreateInstance<SerializableStatAsset>(), "default_value_", StatNodeReference.CreateConstMode(0f)));
			EffectReceiver receiver = Fill(root.AddComponent<EffectReceiver>(), "applicable_effect_types_", new List<EffectEnum> { EffectEnum.Damage });
			FaceDirectionComponent face = Fill(root.AddComponent<FaceDirectionComponent>(), "body_", body.transform);
			Fill(Fill(body.AddComponent<DirectionalAnimationComponent>(), "animator_", animator), "face_direction_", face);
			AbilityDataPackage[] abilities = new AbilityDataPackage[(int)PlayerAbilityTypeEnum.Max];
			for (int i = 0; i < abilities.Length; ++i)
			{
				abilities[i] = new AbilityDataPackage { ability_type_ = (PlayerAbilityTypeEnum)i, ability_level_stat_ = StatNodeReference.CreateConstMode(1f),
					cooldown_duration_ = StatNodeReference.CreateConstMode(1f), energy_cost_ = StatNodeReference.CreateConstMode(0f),
					hfsm_start_event_ = Priterix_EventsEnum.RollAttack, hfsm_finish_event_ = Priterix_EventsEnum.ANIMATION_END };
			}
			PlayerInputControllerManager input = root.AddComponent<PlayerInputControllerManager>();
			Fill(input, "ability_data_packages_", abilities);
			NormalPlayerInputControllerComponent normal_input = root.AddComponent<NormalPlayerInputControllerComponent>();
			Fill(input, "active_input_controller_", normal_input);
			foreach (Type part in parts)
			{
				FillAssets(root.AddComponent(part));
			}
			TPlayer player = root.AddComponent<TPlayer>();
			// The AI part that plays the character in in-game cutscenes and hands it back to the player's input.
			GameObject ai = new GameObject("AI");
			ai.transform.SetParent(root.transform);
			PlayerAIHFSM ai_hfsm = Fill(Fill(ai.AddComponent<PlayerAIHFSM>(), "initialize_mode_", ActivationModeEnum.Manual), "player_component_", player);
			AIPlayerInputControllerComponent ai_input = Fill(Fill(ai.AddComponent<AIPlayerInputControllerComponent>(), "ai_hfsm_", ai_hfsm), "input_controller_manager_", input);
			Fill(ai_input, "normal_player_input_controller_", normal_input);
			Fill(player, "effect_receivers_", new List<EffectReceiver> { receiver });
			Fill(player, "main_effect_receiver_", receiver);
			Fill(player, "rune_data_container_", Fill(ScriptableObject.CreateInstance<RuneDataContainer>(), "runes_", new List<RuneData>(runes)));
			player.mFaceFourDirectionComponent = face;
			player.mPlayerGroundCursorArrow = face;
			FillAssets(player);
			PrefabHandle handle = ScriptableObject.CreateInstance<PrefabHandle>();
			handle.Initialize(root, false);
			return handle;
		}

		// A rune's data as the character's rune table holds it: the parameters that the character's states read, blank.
		private static RuneData Rune(RuneTypeEnum type, params string[] parameters)
		{
			List<RuneData.Parameter> values = new List<RuneData.Parameter>();
			foreach (string parameter in parameters)
			{
				values.Add(new RuneData.Parameter { name_ = parameter });
			}
			return Fill(new RuneData { rune_type_ = type, modifiers = new StatEnumModifier[0], directModifiers = new StatEnumModifier[0] }, "parameters_", values);
		}
	}
}
