using System.Collections.Generic;
using System.IO;
using Priterix.Boot;
using Priterix.GameManager;
using Priterix.King;
using Priterix.Player;
using UnityEngine;
using Xunit;

namespace Priterix.Tests
{
	// Jobs 1 to 3: the game started from its first scene as the start program builds it.
	public class GameFlowTests
	{
		// A fresh start: no save file in the game's save folder.
		static string NewSaveFolder()
		{
			string file = Path.Combine(Application.persistentDataPath, "save.sav");
			File.Delete(file);
			return Application.persistentDataPath;
		}

		// Drops everything of an earlier start, the objects kept across scene loads too.
		static void Quit(BootScene scene)
		{
			scene.Stop();
			foreach (GameObject game_object in Object.FindObjectsOfType<GameObject>())
			{
				if (game_object.transform.parent == null)
				{
					Object.Destroy(game_object);
				}
			}
			Engine.NewScene();
			foreach (TimeType type in global::Time.pTypes)
			{
				global::Time.GetTimeData(type).pTimeScale = 1f;
			}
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

		[Fact]
		public void GamePassesSplashAndStartScreenToHomeAndSavesTheProfile()
		{
			Engine.NewScene();
			string folder = NewSaveFolder();
			BootScene scene = new BootScene();
			scene.Start();

			try
			{
				List<string> states = Run(400, new Dictionary<int, KeyCode> { { 250, KeyCode.Mouse0 } });

				Assert.Equal(new[] { "Home initial", "Splash", "Start screen", "Morning" },
					states.FindAll(s => s == "Home initial" || s == "Splash" || s == "Start screen" || s == "Morning"));
				Assert.True(new FileInfo(Path.Combine(folder, "save.sav")).Length > 41);
			}
			finally
			{
				Quit(scene);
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
				Quit(scene);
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
				Quit(first);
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
				Quit(second);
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
				Quit(scene);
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
				Quit(scene);
			}
		}
	}
}
