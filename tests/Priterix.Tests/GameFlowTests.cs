using System.Collections.Generic;
using System.IO;
using Priterix.Boot;
using Priterix.GameManager;
using Priterix.Effect;
using Priterix.King;
using Priterix.Morta;
using Priterix.Player;
using UnityEngine;
using Xunit;

namespace Priterix.Tests
{
	// The game started from its first scene as the start program builds it.
	public class GameFlowTests
	{
		// A fresh start: no save file in the game's save folder.
		static string NewSaveFolder()
		{
			string file = Path.Combine(Application.persistentDataPath, "save.sav");
			File.Delete(file);
			return Application.persistentDataPath;
		}

		// Steps frames, pressing each key on its frame; gives the game manager's states in the order entered.
		static List<string> Run(int frames, Dictionary<int, KeyCode> keys)
		{
			List<string> states = new List<string>();
			KeyCode held = KeyCode.None;
			for (int frame = 0; frame < frames; ++frame)
			{
				if (held != KeyCode.None)
				{
					Input.SetKey(held, false);
					held = KeyCode.None;
				}
				if (keys.TryGetValue(frame, out held))
				{
					Input.SetKey(held, true);
				}
				EngineLoop.StepFrame();
				GameManagerHFSM hfsm = Object.FindObjectOfType<GameManagerHFSM>();
				string active = hfsm == null || hfsm.pHFSM == null ? "" : hfsm.pHFSM.GetActiveStateNames();
				foreach (string state in active.Split('|'))
				{
					string name = state.Trim();
					if (name.Length > 0 && (states.Count == 0 || !states.Contains(name)))
					{
						states.Add(name);
					}
				}
			}
			return states;
		}

		// The game starts from its loading scene, which loads the boot scene.
		[Fact]
		public void GamePassesSplashAndStartScreenToHomeAndSavesTheProfile()
		{
			Engine.NewScene();
			string folder = NewSaveFolder();
			BootScene scene = new BootScene();
			List<string> loaded = new List<string>();
			UnityEngine.Events.UnityAction<UnityEngine.SceneManagement.Scene, UnityEngine.SceneManagement.LoadSceneMode> record = (loaded_scene, mode) => loaded.Add(loaded_scene.name);
			UnityEngine.SceneManagement.SceneManager.sceneLoaded += record;
			scene.Start();

			try
			{
				List<string> states = Run(400, new Dictionary<int, KeyCode> { { 250, KeyCode.Mouse0 } });

				Assert.Equal(new[] { BootScene.kLoadingScene, BootScene.kBootScene, BootScene.kHomeScene }, loaded);
				Assert.Equal(new[] { "Home initial", "Splash", "Start screen", "Morning" },
					states.FindAll(s => s == "Home initial" || s == "Splash" || s == "Start screen" || s == "Morning"));
				Assert.True(new FileInfo(Path.Combine(folder, "save.sav")).Length > 41);
			}
			finally
			{
				UnityEngine.SceneManagement.SceneManager.sceneLoaded -= record;
				Engine.Quit(scene);
			}
		}

		// A run ends when its player dies: the session end window shows over the level, and its home button (the
		// accept key) takes the game home, where the day passes.
		[Fact]
		public void RunEndsWhenThePlayerDiesAndTheSessionEndWindowGoesHome()
		{
			BootScene scene = Engine.StartAtMorning();
			try
			{
				Object.FindObjectOfType<MortaPlaceComponent>().Selected();
				List<string> run = Run(60, new Dictionary<int, KeyCode>());
				PlayerBase player = GameManagerComponent.sSingleton.GetPlayers()[0];
				player.pMainEffectReceiver.ApplyEffect(new DamageEffect(null, DamageTypesEnum.Physical, 100f, null, Vector2.right, 0f, -1f, false, 1f, 0, false, false, DamageRangeEnum.Melee, 0f, -1));
				List<string> ended = Run(120, new Dictionary<int, KeyCode>());
				List<string> home = Run(60, new Dictionary<int, KeyCode> { { 10, KeyCode.E } });

				Assert.Contains("Playing state", run);
				Assert.Contains("Session end", ended);
				Assert.Contains("Day pass", home);
				Assert.Empty(GameManagerComponent.sSingleton.GetPlayers());
			}
			finally
			{
				Engine.Quit(scene);
			}
		}

		[Fact]
		public void StartScreenWaitsForAKey()
		{
			Engine.NewScene();
			NewSaveFolder();
			BootScene scene = new BootScene();
			scene.Start();

			try
			{
				List<string> states = Run(400, new Dictionary<int, KeyCode>());

				Assert.Contains("Start screen", states);
				Assert.DoesNotContain("Morning", states);
			}
			finally
			{
				Engine.Quit(scene);
			}
		}

		[Fact]
		public void SecondStartReadsTheProfileTheFirstSaved()
		{
			Engine.NewScene();
			NewSaveFolder();
			BootScene first = new BootScene();
			first.Start();
			try
			{
				Run(10, new Dictionary<int, KeyCode>());
				ProfileDataComponent.sSingleton.pLastSelectedChar = PlayerCharacterEnum.DAUGHTER_01;
				GameManagerComponent.sSingleton.Save();
			}
			finally
			{
				Engine.Quit(first);
			}

			BootScene second = new BootScene();
			second.Start();
			try
			{
				Run(10, new Dictionary<int, KeyCode>());

				Assert.Equal(PlayerCharacterEnum.DAUGHTER_01, ProfileDataComponent.sSingleton.pLastSelectedChar);
			}
			finally
			{
				Engine.Quit(second);
			}
		}

		[Fact]
		public void PauseKeyAtHomeShowsThePauseMenu()
		{
			Engine.NewScene();
			NewSaveFolder();
			BootScene scene = new BootScene();
			scene.Start();

			try
			{
				List<string> states = Run(430, new Dictionary<int, KeyCode> { { 250, KeyCode.Mouse0 }, { 420, KeyCode.P } });

				Assert.Contains("Pause menu visible", states);
			}
			finally
			{
				Engine.Quit(scene);
			}
		}

		// The start screen's cutscene holds a director handle that forbids pausing (no floor is loaded yet): the pause key
		// there skips the screen into the morning, with no pause menu.
		[Fact]
		public void PauseKeyOnTheStartScreenOpensNoPauseMenu()
		{
			Engine.NewScene();
			NewSaveFolder();
			BootScene scene = new BootScene();
			scene.Start();

			try
			{
				List<string> states = Run(300, new Dictionary<int, KeyCode> { { 220, KeyCode.P } });

				Assert.DoesNotContain("Pause menu visible", states);
				Assert.Contains("Morning", states);
			}
			finally
			{
				Engine.Quit(scene);
			}
		}

		[Fact]
		public void PauseKeyAgainHidesThePauseMenuAndRestartsTheGameClock()
		{
			Engine.NewScene();
			NewSaveFolder();
			BootScene scene = new BootScene();
			scene.Start();

			try
			{
				Run(430, new Dictionary<int, KeyCode> { { 250, KeyCode.Mouse0 }, { 420, KeyCode.P } });
				Assert.Contains("Pause menu visible", Object.FindObjectOfType<GameManagerHFSM>().pHFSM.GetActiveStateNames());
				Assert.Equal(0f, global::Time.pGame.pTimeScale);

				Run(80, new Dictionary<int, KeyCode> { { 70, KeyCode.P } });
				string active = Object.FindObjectOfType<GameManagerHFSM>().pHFSM.GetActiveStateNames();

				Assert.Contains("No menu", active);
				Assert.DoesNotContain("Pause menu visible", active);
				Assert.Equal(1f, global::Time.pGame.pTimeScale);
			}
			finally
			{
				Engine.Quit(scene);
			}
		}

		// At home the down arrow goes from the pause menu's resume button to its tutorial button, whose tutorial menu any key
		// (cancel here) closes back to the pause menu; two down arrows there reach the reset button, which deletes the save.
		[Fact]
		public void PauseMenuShowsTheTutorialMenuAndResetsTheSave()
		{
			Engine.NewScene();
			string folder = NewSaveFolder();
			BootScene scene = new BootScene();
			scene.Start();

			try
			{
				List<string> states = Run(520, new Dictionary<int, KeyCode> { { 250, KeyCode.Mouse0 }, { 420, KeyCode.P }, { 450, KeyCode.DownArrow }, { 480, KeyCode.E }, { 510, KeyCode.X } });
				string back = Object.FindObjectOfType<GameManagerHFSM>().pHFSM.GetActiveStateNames();
				bool saved = File.Exists(Path.Combine(folder, "save.sav"));
				Run(100, new Dictionary<int, KeyCode> { { 10, KeyCode.DownArrow }, { 40, KeyCode.DownArrow }, { 70, KeyCode.E } });

				Assert.Contains("Tutorial menu visible", states);
				Assert.Contains("Pause menu visible", back);
				Assert.True(saved);
				Assert.False(File.Exists(Path.Combine(folder, "save.sav")));
			}
			finally
			{
				Engine.Quit(scene);
			}
		}

		// A level's camera shows the players' HUD and lets the pause key open the pause menu, which stops the game's
		// clocks: the guards' animations and strikes halt and the father takes no hit. The return-home button below its
		// resume button gives up the run.
		[Fact]
		public void PauseInALevelStopsTheFightAndTheReturnHomeButtonGivesUpTheRun()
		{
			BootScene scene = Engine.StartInCave();
			try
			{
				Engine.Frames(150);
				bool hud = Priterix.UI.UIParliament.sSingleton.pPlayersHUDState;
				List<string> paused = Run(10, new Dictionary<int, KeyCode> { { 0, KeyCode.P } });
				PlayerBase father = GameManagerComponent.sSingleton.GetPlayers()[0];
				float health = father.pHealth.pPoint;
				Animator guard = Object.FindObjectOfType<Priterix.Enemy.Charger>().pAnimator;
				Run(200, new Dictionary<int, KeyCode>());
				float health_paused = father.pHealth.pPoint;
				List<string> given_up = Run(130, new Dictionary<int, KeyCode> { { 0, KeyCode.DownArrow }, { 60, KeyCode.E } });

				Assert.True(hud);
				Assert.Contains("Pause menu visible", paused);
				Assert.Equal(0f, guard.speed);
				Assert.Equal(health, health_paused);
				Assert.Contains("Session end", given_up);
				Assert.Equal(GameRunFinishReasonEnum.Lose, BootScene.Get<GameRunFinishReasonEnum>(Priterix.UI.SessionEndWindow.sSingleton, "run_finish_reason_"));
			}
			finally
			{
				Engine.Quit(scene);
			}
		}
	}
}
