using UnityEngine;
using Valrarel.Data;
using Priterix.Boot;
using Priterix.Effect;
using Priterix.GameManager;
using Priterix.Player;
using Priterix.Stat;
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

		// The run's player as the game starts it: choosing a place of Morta at home loads its level, whose players pass
		// places the selected character (the father) at the level's start point.
		[Fact]
		public void StartedPlayerMovesAttacksOnInputAndLosesHealthToDamage()
		{
			BootScene scene = Engine.StartAtMorning();
			try
			{
				Object.FindObjectOfType<Priterix.Morta.MortaPlaceComponent>().Selected();
				Engine.Frames(60);
				PlayerBase player = GameManagerComponent.sSingleton.GetPlayers()[0];
				Vector3 start = player.transform.position;

				Input.SetKey(KeyCode.RightArrow, true);
				Engine.Frames(20);
				Assert.Contains("Move", player.pHFSM.pHFSM.GetActiveStateNames());
				Assert.True(player.transform.position.x > start.x + 0.5f);
				Input.SetKey(KeyCode.RightArrow, false);
				Input.SetKey(KeyCode.Mouse0, true);
				Engine.Frames(2);
				Assert.Contains("PrimaryAttack", player.pHFSM.pHFSM.GetActiveStateNames());

				player.pMainEffectReceiver.ApplyEffect(new DamageEffect(null, DamageTypesEnum.Physical, 10f, null, Vector2.right, 0f, -1f, false, 1f, 0, false, false, DamageRangeEnum.Melee, 0f, -1));
				Assert.Equal(40f, player.pHealth.pPoint);
			}
			finally
			{
				Input.SetKey(KeyCode.RightArrow, false);
				Input.SetKey(KeyCode.Mouse0, false);
				Engine.Quit(scene);
			}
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
