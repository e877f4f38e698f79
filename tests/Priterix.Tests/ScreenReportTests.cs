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
	// Job 17: the start program prints what the screen shows, the HUD's health bar among it.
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
				scene.Report(0);
				PlayerBase father = GameManagerComponent.sSingleton.GetPlayers()[0];
				Console.SetOut(printed);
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
			Assert.Contains("[screen] frame 1 Player HUD/health_slider: " + health.ToString("0.###", CultureInfo.InvariantCulture), printed.ToString());
		}
	}
}
