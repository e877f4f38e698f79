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
			Engine.Fill(managers.AddComponent<UIParliament>(), "players_hud_", new[] { BootScene.PlayerHUD(managers.transform) });
			SerializableStatAsset xp = Stat(0f);
			PlayerStatCollection cousin_stats = Engine.Fill(new PlayerStatCollection(), "player_enum_", PlayerCharacterEnum.COUSIN);
			Engine.Fill(cousin_stats, "stats_", new List<PlayerStatPair>
			{
				new PlayerStatPair { pPair1 = StatEnum.XP, pPair2 = xp },
				new PlayerStatPair { pPair1 = StatEnum.Level, pPair2 = Engine.Fill(Engine.Fill(ScriptableObject.CreateInstance<PlayerLevelStat>(), "xp_stat_", xp), "level_xp_thresholds_", new List<float> { 10f }) },
			});
			Engine.Fill(managers.AddComponent<StatStaticDataContainer>(), "players_stats_", new List<PlayerStatCollection> { cousin_stats });
			PrefabHandle[] prefabs = new PrefabHandle[6];
			prefabs[(int)PlayerCharacterEnum.COUSIN] = BootScene.CharacterPrefab<Cousin, CousinHFSM>(managers.transform, new RuneData[0]);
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
