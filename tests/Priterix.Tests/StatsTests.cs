/*
 * Tests the stat system: stored values, equations summing weighted stat nodes, nodes reading a CSV
 * row picked by a level stat, and StatComponent, which routes modifiers to its stats by StatEnum.
 * Three tests build assets by hand, and two boot the game to check the shipped player and enemy
 * stats. The tests check each change both through the new value and through the invalidation it
 * sends to whatever reads the stat.
 */
using System.Collections.Generic;
using Priterix.Player;
using Priterix.Stat;
using UnityEngine;
using Valrarel.Data;
using Xunit;

namespace Priterix.Tests
{
	public class StatsTests
	{
		/// <summary>
		/// The first row's numbers head the columns; in the indexed test, the level picks the row
		/// whose first entry matches it.
		/// </summary>
		const string kTable = "0, 10, 20\n1, 1.5, 2.5\n2, 3, 4\n";

		// An asset as the engine loads it: its serialized fields are in place before OnEnable hooks its callbacks.
		static T Load<T>(T template) where T : ScriptableObject
		{
			return Object.Instantiate(template);
		}

		static SerializableStatAsset Stored(float default_value)
		{
			// Stores the default as a constant node, then loads a copy so that the copy's OnEnable
			// sees it.
			return Load(Engine.Fill(ScriptableObject.CreateInstance<SerializableStatAsset>(), "default_value_", StatNodeReference.CreateConstMode(default_value)));
		}

		static StatNodeReference Recursive(StatAssetBase stat)
		{
			return StatNodeReference.CreateRecursiveMode(stat);
		}

		static EquationPart Part(float multiplier, StatNodeReference node)
		{
			return Engine.Fill(Engine.Fill(new EquationPart(), "multiplier_", multiplier), "stat_node_", node);
		}

		// The start program's player stats: each character's level follows its experience through the thresholds 10, 30,
		// 60 and 100, as PlayerBase finds the level stat and listens for level-ups.
		[Fact]
		public void GainedXPLevelsThePlayerUpThroughTheStatContainer()
		{
			Priterix.Boot.BootScene scene = Engine.StartAtMorning();
			try
			{
				SerializableStatAsset xp = (SerializableStatAsset)StatStaticDataContainer.sSingleton.GetPlayerStat(PlayerCharacterEnum.SON_02, StatEnum.XP);
				PlayerLevelStat found = StatStaticDataContainer.sSingleton.GetPlayerStat(PlayerCharacterEnum.SON_02, StatEnum.Level) as PlayerLevelStat;
				List<float> levels = new List<float>();
				found.RegisterOnInvalidateCallback(stat => levels.Add(stat.GetValue()));
				Assert.Equal(1f, found.GetValue());

				// 12 XP passes the first threshold, 10, so the level stat raises one invalidation
				// and reads 2. The 10 spent is consumed, and 20 more (30 − 10) lead to level 3.
				xp.AddValue(12f);
				Assert.Equal(new List<float> { 2f }, levels);
				Assert.Equal(10f, found.GetConsumedXPForCurrentLevel());
				Assert.Equal(20f, found.GetCurrentXPGap());

				// 112 XP passes 100, the last threshold, giving level 5.
				xp.AddValue(100f);
				Assert.Equal(5f, found.GetValue());
				Assert.Equal(1f, found.GetCurrentXPGap());

				xp.ResetValue();
				Assert.Equal(1f, found.GetValue());
				// Resetting SON_02's XP brings his level back to 1; the father's level, a separate
				// stat, also reads 1.
				Assert.Equal(1f, StatStaticDataContainer.sSingleton.GetPlayerStat(PlayerCharacterEnum.FATHER, StatEnum.Level).GetValue());
			}
			finally
			{
				Engine.Quit(scene);
			}
		}

		[Fact]
		public void EquationSumsItsPartsAndFollowsTheStatsItReads()
		{
			Engine.NewScene();
			SerializableStatAsset strength = Stored(5f);
			StatEquationAsset damage = Load(Engine.Fill(ScriptableObject.CreateInstance<StatEquationAsset>(), "parts_", new List<EquationPart>
			{
				Part(2f, Recursive(strength)),
				Part(1f, StatNodeReference.CreateConstMode(3f)),
			}));
			int invalidated = 0;
			// The count is still 0 after this call; only later changes raise it.
			damage.RegisterOnInvalidateCallback(stat => invalidated++, false);
			// 2 × strength 5 + 1 × 3 = 13.
			Assert.Equal(13f, damage.GetValue());

			// Changing strength invalidates the equation once, and it recomputes: 2 × 10 + 3 = 23.
			strength.SetValue(10f);
			Assert.Equal(1, invalidated);
			Assert.Equal(23f, damage.GetValue());

			// A modifier on the equation itself also invalidates it and scales the sum: 23 × 2 =
			// 46.
			damage.pModification.AddModifier(new StatModifier(StatModifierType.Multiplying, 2f));
			Assert.Equal(2, invalidated);
			Assert.Equal(46f, damage.GetValue());
		}

		[Fact]
		public void IndexedNodeReadsTheTableRowThatTheLevelPicks()
		{
			Engine.NewScene();
			CSVAsset table = Engine.Fill(ScriptableObject.CreateInstance<CSVAsset>(), "csv_file_asset_", new TextAsset(kTable));
			SerializableStatAsset level = Stored(1f);
			StatNodeReference per_level = StatNodeReference.CreateIndexedMode(table, 20, level, 1);
			// At level 1, the expected 2.5 is the entry in the row starting with 1, under the
			// header 20. At level 2, the next row gives 4.
			Assert.Equal(2.5f, per_level.GetValue());

			level.SetValue(2f);
			Assert.Equal(4f, per_level.GetValue());

			Assert.Throws<System.Exception>(() => new StatNodeReference().GetValue());
		}

		[Fact]
		public void StatComponentRoutesModifiersByStatAndHealthFollowsItsMaximum()
		{
			Engine.NewScene();
			GameObject owner = new GameObject("Enemy");
			// Both stats are in place before HealthComponent is added and the owner is activated.
			owner.SetActive(false);
			StatComponent stats = owner.AddComponent<StatComponent>();
			stats.AddStat(StatEnum.HealthMaximum, new StatComponentEntry(StatNodeReference.CreateConstMode(20f)));
			stats.AddStat(StatEnum.MoveSpeed, new StatComponentEntry(StatNodeReference.CreateConstMode(4f)));
			HealthComponent health = owner.AddComponent<HealthComponent>();
			owner.SetActive(true);
			health.Initialize_OnCreated(health, stats, new List<Priterix.Effect.EffectReceiver>(), null);
			health.ChangePointByAmount(-5f);

			StatEnumModifier boost = new StatEnumModifier(StatEnum.HealthMaximum, new StatModifier(StatModifierType.Additive, 10f));
			stats.AddModifier(boost);
			stats.AddModifier(new StatEnumModifier(StatEnum.MoveSpeed, new StatModifier(StatModifierType.Multiplying, 0.5f)));
			// The additive +10 raises the maximum to 30 and health by the same 10, from 15 to 25.
			// The multiplying 0.5 halves only move speed, from 4 to 2.
			Assert.Equal(30, health.GetMaxHealthValue());
			Assert.Equal(25f, health.pPoint);
			Assert.Equal(2f, stats.FindStat(StatEnum.MoveSpeed).GetValue());

			// Removing that one modifier puts the maximum back to 20; RemoveAllStatsModifiers
			// clears the rest, and move speed returns to 4.
			stats.RemoveModifier(boost);
			Assert.Equal(20, health.GetMaxHealthValue());
			stats.RemoveAllStatsModifiers();
			Assert.Equal(4f, stats.FindStat(StatEnum.MoveSpeed).GetValue());
		}

		// The enemies' stat table ships with the game as a data file; the Cave's chargers take their health, damage and
		// move speed from its charger row.
		[Fact]
		public void CaveChargersTakeTheirStatsFromTheEnemiesStatTable()
		{
			Priterix.Boot.BootScene scene = Engine.StartInCave();
			try
			{
				CSVAsset table = StatStaticDataContainer.sSingleton.pEnemiesStatCSV;
				StatComponent guard = Object.FindObjectOfType<Priterix.LevelGeneration.KeyMaker.FinishDoorComponent>().GetComponentInChildren<Priterix.Enemy.Charger>().pStatsComponent;

				// The test fixes cell E, row 2 at 50, and expects each stat to read its own cell
				// of row 2 through a recursive node: health from E, damage from C and move speed
				// from D.
				Assert.Equal(50f, table.GetItemByAddress('E', 2));
				Assert.All(new[] { StatEnum.HealthMaximum, StatEnum.Damage, StatEnum.MoveSpeed }, stat => Assert.Equal(NodeMode.Recursive, guard.FindStat(stat).pStatNodeReference.pNodeMode));
				Assert.Equal(table.GetItemByAddress('E', 2), guard.FindStat(StatEnum.HealthMaximum).GetValue());
				Assert.Equal(table.GetItemByAddress('C', 2), guard.FindStat(StatEnum.Damage).GetValue());
				Assert.Equal(table.GetItemByAddress('D', 2), guard.FindStat(StatEnum.MoveSpeed).GetValue());
			}
			finally
			{
				Engine.Quit(scene);
			}
		}
	}
}
