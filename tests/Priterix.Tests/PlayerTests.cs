using System.Collections.Generic;
using UnityEngine;
using Valrarel.Data;
using Valrarel.Handle;
using Priterix.Animation;
using Priterix.Boot;
using Priterix.Castle;
using Priterix.DivineRelic;
using Priterix.Effect;
using Priterix.GameManager;
using Priterix.InputHandling;
using Priterix.Player;
using Priterix.Player.Input;
using Priterix.Rune;
using Priterix.Stat;
using Priterix.UI;
using Priterix.Utilities;
using Priterix.Weapon;
using Xunit;

namespace Priterix.Tests
{
	public class PlayerTests
	{
		static SerializableStatAsset Stat(float value)
		{
			return Engine.Fill(ScriptableObject.CreateInstance<SerializableStatAsset>(), "default_value_", StatNodeReference.CreateConstMode(value));
		}

		static FocusComponent Focus(float max, float depletion_per_second)
		{
			GameObject player = new GameObject("Player");
			player.SetActive(false);
			player.AddComponent<Cousin>();
			FocusComponent focus = player.AddComponent<FocusComponent>();
			Engine.Fill(focus, "maxEnergyStat", Stat(max));
			Engine.Fill(focus, "m_regenSpeedStat", Stat(0f));
			focus.depletionRatio = StatNodeReference.CreateConstMode(depletion_per_second);
			focus.Initialize();
			return focus;
		}

		// The cousin's prefab as the character's prefab holds it: its parts, stats, input controller and ability
		// packages (all unlocked), under an inactive holder so that it gets no messages until the game creates it.
		static GameObject CousinPrefab()
		{
			GameObject holder = new GameObject("Cousin (prefab)");
			holder.SetActive(false);
			GameObject root = new GameObject("Cousin");
			root.transform.SetParent(holder.transform);
			GameObject body = new GameObject("Body");
			body.transform.SetParent(root.transform, false);
			Animator animator = body.AddComponent<Animator>();
			body.AddComponent<AnimationEventToHFSMComponent>();
			root.AddComponent<CircleCollider2D>().radius = 0.5f;
			root.AddComponent<Rigidbody2D>();
			StatComponent stats = root.AddComponent<StatComponent>();
			foreach (StatEnum stat in new[] { StatEnum.HealthMaximum, StatEnum.MoveSpeed, StatEnum.PrimaryAttackSpeed, StatEnum.SecondaryAttackSpeed,
				StatEnum.PrimaryAttackDamage, StatEnum.PrimaryAttackPushSpeed, StatEnum.EnergyPointMax, StatEnum.EnergyRegenSpeedFactor, StatEnum.EnergyUseSpeedFactor })
			{
				stats.AddStat(stat, new StatComponentEntry(StatNodeReference.CreateConstMode(stat == StatEnum.HealthMaximum ? 50f : 4f)));
			}
			Engine.Fill(root.AddComponent<CousinHFSM>(), "initialize_mode_", Valrarel.ActivationModeEnum.Manual);
			root.AddComponent<HealthComponent>();
			root.AddComponent<MovementComponent>();
			root.AddComponent<PushComponent>();
			root.AddComponent<StatModifierEffectHandlerComponent>();
			root.AddComponent<RuneManagerComponent>();
			root.AddComponent<DivineRelicContainerComponent>();
			StaminaComponent stamina = root.AddComponent<StaminaComponent>();
			Engine.Fill(stamina, "maxEnergyStat", Stat(4f));
			Engine.Fill(stamina, "m_regenSpeedStat", Stat(0f));
			EffectReceiver receiver = Engine.Fill(root.AddComponent<EffectReceiver>(), "applicable_effect_types_", new List<EffectEnum> { EffectEnum.Damage });
			FaceDirectionComponent face = Engine.Fill(root.AddComponent<FaceDirectionComponent>(), "body_", body.transform);
			Engine.Fill(Engine.Fill(body.AddComponent<DirectionalAnimationComponent>(), "animator_", animator), "face_direction_", face);
			AbilityDataPackage[] abilities = new AbilityDataPackage[(int)PlayerAbilityTypeEnum.Max];
			for (int i = 0; i < abilities.Length; ++i)
			{
				abilities[i] = new AbilityDataPackage { ability_type_ = (PlayerAbilityTypeEnum)i, ability_level_stat_ = StatNodeReference.CreateConstMode(1f),
					cooldown_duration_ = StatNodeReference.CreateConstMode(1f), energy_cost_ = StatNodeReference.CreateConstMode(0f),
					hfsm_start_event_ = Priterix_EventsEnum.RollAttack, hfsm_finish_event_ = Priterix_EventsEnum.ANIMATION_END };
			}
			PlayerInputControllerManager input = root.AddComponent<PlayerInputControllerManager>();
			Engine.Fill(input, "ability_data_packages_", abilities);
			Engine.Fill(input, "active_input_controller_", root.AddComponent<NormalPlayerInputControllerComponent>());
			Cousin cousin = root.AddComponent<Cousin>();
			Engine.Fill(cousin, "effect_receivers_", new List<EffectReceiver> { receiver });
			Engine.Fill(cousin, "main_effect_receiver_", receiver);
			Engine.Fill(cousin, "rune_data_container_", ScriptableObject.CreateInstance<RuneDataContainer>());
			cousin.mFaceFourDirectionComponent = face;
			cousin.mPlayerGroundCursorArrow = face;
			cousin.m_primaryAttackMeleeWeapon = new GameObject("Weapon").AddComponent<CircleWeaponComponent>();
			cousin.m_primaryAttackMeleeWeapon.transform.SetParent(root.transform);
			return root;
		}

		// The player HUD as the UI's prefab holds it: its bars and texts, and one ability slot a type.
		static PlayerHUDComponent PlayerHUD()
		{
			PlayerHUDComponent hud = BootScene.FillAssets(new GameObject("Player HUD").AddComponent<PlayerHUDComponent>());
			AbilityHudComponent[] slots = new AbilityHudComponent[(int)PlayerAbilityTypeEnum.Max];
			for (int i = 0; i < slots.Length; ++i)
			{
				GameObject slot = new GameObject("Ability " + i);
				slot.SetActive(false);
				slot.transform.SetParent(hud.transform);
				slots[i] = BootScene.FillAssets(slot.AddComponent<AbilityHudComponent>());
			}
			return Engine.Fill(hud, "ability_huds_", slots);
		}

		[Fact]
		public void StartedPlayerMovesAttacksOnInputAndLosesHealthToDamage()
		{
			Engine.NewScene();
			GameObject managers = new GameObject("Managers");
			managers.SetActive(false);
			// The game manager holds the run's players; its game flow is not run here.
			GameManagerComponent game = managers.AddComponent<GameManagerComponent>();
			game.enabled = false;
			Engine.Fill(game, "mode_", GameModeEnum.GameMode);
			Engine.Fill(managers.AddComponent<InputFoundationComponent>(), "ui_package_", null);
			Engine.Fill(managers.AddComponent<UIParliament>(), "players_hud_", new[] { PlayerHUD() });
			SerializableStatAsset xp = Stat(0f);
			PlayerStatCollection cousin_stats = Engine.Fill(new PlayerStatCollection(), "player_enum_", PlayerCharacterEnum.COUSIN);
			Engine.Fill(cousin_stats, "stats_", new List<PlayerStatPair>
			{
				new PlayerStatPair { pPair1 = StatEnum.XP, pPair2 = xp },
				new PlayerStatPair { pPair1 = StatEnum.Level, pPair2 = Engine.Fill(Engine.Fill(ScriptableObject.CreateInstance<PlayerLevelStat>(), "xp_stat_", xp), "level_xp_thresholds_", new List<float> { 10f }) },
			});
			Engine.Fill(managers.AddComponent<StatStaticDataContainer>(), "players_stats_", new List<PlayerStatCollection> { cousin_stats });
			PrefabHandle[] prefabs = new PrefabHandle[6];
			prefabs[(int)PlayerCharacterEnum.COUSIN] = ScriptableObject.CreateInstance<PrefabHandle>();
			prefabs[(int)PlayerCharacterEnum.COUSIN].Initialize(CousinPrefab(), false);
			Engine.Fill(managers.AddComponent<CargoComponent>(), "player_prefab_handles_", prefabs);
			managers.SetActive(true);

			// As a level's players pass places the run's players at their start points.
			GameManagerComponent.sSingleton.SetSelectedCharacter(PlayerCharacterEnum.COUSIN);
			Architect.LoadPlayersAt(new List<Vector2> { Vector2.zero }, true);
			PlayerBase player = GameManagerComponent.sSingleton.GetPlayers()[0];
			try
			{
				Input.SetKey(KeyCode.RightArrow, true);
				Engine.Frames(20);
				Assert.Contains("Move", player.pHFSM.pHFSM.GetActiveStateNames());
				Assert.True(player.transform.position.x > 0.5f);
				Input.SetKey(KeyCode.RightArrow, false);
				Input.SetKey(KeyCode.Mouse0, true);
				Engine.Frames(2);
				Assert.Contains("PrimaryAttack01", player.pHFSM.pHFSM.GetActiveStateNames());
			}
			finally
			{
				Input.SetKey(KeyCode.RightArrow, false);
				Input.SetKey(KeyCode.Mouse0, false);
			}

			player.pMainEffectReceiver.ApplyEffect(new DamageEffect(null, DamageTypesEnum.Physical, 10f, null, Vector2.right, 0f, -1f, false, 1f, 0, false, false, DamageRangeEnum.Melee, 0f, -1));
			Assert.Equal(40f, player.pHealth.pPoint);
		}

		[Fact]
		public void FocusFillsUpThenDrainsOverTimeBeforeItCanFillAgain()
		{
			Engine.NewScene();
			FocusComponent focus = Focus(10f, 5f);
			PlayerBase player = focus.GetComponent<PlayerBase>();
			int filled = 0, emptied = 0;
			focus.OnFocusFilledEvent += () => filled++;
			focus.OnFocusEmptiedEvent += () => emptied++;
			Assert.Equal(0f, focus.pCurrentEnergy);

			focus.FillFocus(6f);
			focus.FillFocus(-3f);
			Assert.Equal(6f, focus.pCurrentEnergy);
			Assert.False(focus.isInFocus);

			focus.FillFocus(6f);
			Assert.Equal(10f, focus.pCurrentEnergy);
			Assert.True(focus.isInFocus);
			Assert.Equal(1, filled);
			Assert.True(player.pHUDStaminaGlow);

			// While in focus it only drains.
			focus.FillFocus(4f);
			focus.UseFocus(3f);
			Assert.Equal(7f, focus.pCurrentEnergy);

			player.gameObject.SetActive(true);
			Engine.Frames(20, 0.1f);
			Assert.Equal(0f, focus.pCurrentEnergy);
			Assert.False(focus.isInFocus);
			Assert.Equal(1, emptied);
			Assert.False(player.pHUDStaminaGlow);

			focus.FillFocus(2f);
			Assert.Equal(2f, focus.pCurrentEnergy);
		}

		[Fact]
		public void PlayerEnergyStaysBetweenZeroAndItsMaximum()
		{
			Engine.NewScene();
			FocusComponent energy = Focus(8f, 0f);
			int changes = 0;
			energy.OnParametersChanged += () => changes++;

			energy.ChangePlayerEnergyByFactor(0.5f);
			Assert.Equal(0.5f, energy.GetEnergyPointToMaxRatio());
			energy.CheatAddEnergy(100f);
			Assert.Equal(8f, energy.pCurrentEnergy);
			Assert.True(energy.IsPlayerEnergyGreaterOrEqualTo(8f));
			energy.ChangePlayerEnergy(-20f);
			Assert.Equal(0f, energy.pCurrentEnergy);
			Assert.True(energy.IsPlayerEnergyZeroOrLess());
			Assert.Equal(3, changes);
		}
	}
}
