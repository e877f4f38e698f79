using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Priterix.Boot;
using Priterix.Effect;
using Priterix.GameManager;
using Priterix.Player;
using Xunit;

namespace Priterix.Tests
{
	// The start program prints what the screen shows, the HUD's and the enemies' health bars among it (the HUD's from
	// the father's full health at the start).
	public class ScreenReportTests
	{
		[Fact]
		public void TheStartProgramPrintsTheHealthBarFallingWhenTheFatherIsHit()
		{
			BootScene scene = Engine.StartInCave();
			TextWriter console = Console.Out;
			StringWriter printed = new StringWriter();
			float health;
			try
			{
				Console.SetOut(printed);
				scene.Report(0);
				PlayerBase father = GameManagerComponent.sSingleton.GetPlayers()[0];
				father.pMainEffectReceiver.ApplyEffect(new DamageEffect(father, DamageTypesEnum.Physical, 10f, null, Vector2.right, 0f, -1f, false, 1f, 1, false, false, DamageRangeEnum.Melee, 0f, -1));
				EngineLoop.StepFrame();
				scene.Report(1);
				health = father.pHealth.GetHealthRatio();
			}
			finally
			{
				Console.SetOut(console);
				Engine.Quit(scene);
			}
			Assert.InRange(health, 0.01f, 0.99f);
			Assert.Contains("[screen] frame 0 Player HUD/health_slider: 1" + Environment.NewLine, printed.ToString());
			Assert.Contains("[screen] frame 1 Player HUD/health_slider: " + health.ToString("0.###", CultureInfo.InvariantCulture), printed.ToString());
		}

		// A guard's health bar over it on the world space canvas (its HUD controller's): it falls with each hit and goes at
		// its death, whose experience levels the father up and shows his level-up visual.
		[Fact]
		public void TheStartProgramPrintsAGuardsHealthBarFallingWithEachHitAndGoneAtItsDeathThatLevelsTheFatherUp()
		{
			BootScene scene = Engine.StartInCave();
			TextWriter console = Console.Out;
			StringWriter printed = new StringWriter();
			try
			{
				scene.Report(0);
				PlayerBase father = GameManagerComponent.sSingleton.GetPlayers()[0];
				Priterix.Enemy.Charger guard = UnityEngine.Object.FindObjectOfType<Priterix.LevelGeneration.KeyMaker.FinishDoorComponent>().GetComponentInChildren<Priterix.Enemy.Charger>();
				Console.SetOut(printed);
				foreach (float damage in new[] { 10f, 20f, 50f })
				{
					guard.pMainEffectReceiver.ApplyEffect(new DamageEffect(father, DamageTypesEnum.Physical, damage, null, Vector2.right, 0f, -1f, false, 1f, 1, false, false, DamageRangeEnum.Melee, 0f, -1));
					EngineLoop.StepFrame();
					scene.Report((int)damage);
				}
			}
			finally
			{
				Console.SetOut(console);
				Engine.Quit(scene);
			}
			Assert.Contains("[screen] frame 10 World space canvas/Enemy health bar(Clone)/Bar: 0.8", printed.ToString());
			Assert.Contains("[screen] frame 20 World space canvas/Enemy health bar(Clone)/Bar: 0.4", printed.ToString());
			Assert.Contains("[screen] frame 50 World space canvas/Enemy health bar(Clone)/Bar: hidden", printed.ToString());
			Assert.Contains("[level up] frame 50 Father(Clone): shown", printed.ToString());
		}
	}
}
