// Test helpers: does the engine's part for the tests, as the start program does it.
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Priterix.Boot;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Priterix.Tests
{
	public static class Engine
	{
		// The game's save folder for this test run alone.
		static Engine()
		{
			System.Environment.SetEnvironmentVariable("PRITERIX_DATA_PATH", System.IO.Path.Combine(System.IO.Path.GetTempPath(), "priterix-tests-" + System.Environment.ProcessId));
		}

		// Starts a fresh scene: everything not kept across loads is dropped.
		public static void NewScene(string name = "Test")
		{
			SceneManager.LoadScene(name);
			EngineLoop.StepFrame();
		}

		public static void Frames(int count, float delta_time = 1f / 60f)
		{
			for (int i = 0; i < count; ++i)
			{
				EngineLoop.StepFrame(delta_time);
			}
		}

		// The game started from the start program's first scene with no save, past the splash and the start screen
		// (a key) into the home's morning. The engine's Random is seeded first, so what the game draws (a procedural
		// level's layout, its events' rooms) is the same each run, as the start program's --seed makes it.
		public static BootScene StartAtMorning(int seed = 1)
		{
			Random.InitState(seed);
			NewScene();
			File.Delete(Path.Combine(Application.persistentDataPath, "save.sav"));
			BootScene scene = new BootScene();
			scene.Start();
			for (int frame = 0; frame < 400; ++frame)
			{
				Input.SetKey(KeyCode.Mouse0, frame == 250);
				EngineLoop.StepFrame();
			}
			return scene;
		}

		// From the start program's run into the Cave's first level, with the father, as the play button sends him there.
		public static BootScene StartInCave(int seed = 1)
		{
			BootScene scene = StartAtMorning(seed);
			Priterix.GameManager.GameFlowInterface.Scenes.Home.GoToMorta(Priterix.Player.PlayerCharacterEnum.FATHER, Priterix.Morta.MortaPlacesEnum.Cave);
			Frames(120);
			return scene;
		}

		// Puts the player at a place of the level and cuts the level's camera to him there, so that what is around him is
		// on the screen.
		public static void Teleport(Transform player, Vector3 position)
		{
			player.position = position;
			Object.FindObjectOfType<Priterix.LevelGeneration.LevelCameraManager>().JumpToTarget();
			Priterix.CameraManager.CameraManagerComponent.sSingleton.ForceUpdate(true);
		}

		// Drops everything of an earlier start, the objects kept across scene loads too.
		public static void Quit(BootScene scene)
		{
			scene.Stop();
			foreach (GameObject game_object in Object.FindObjectsOfType<GameObject>())
			{
				if (game_object.transform.parent == null)
				{
					Object.DestroyImmediate(game_object);
				}
			}
			NewScene();
			foreach (TimeType type in global::Time.pTypes)
			{
				global::Time.GetTimeData(type).pTimeScale = 1f;
			}
		}

		// Sets a serialized field the way the engine's loader fills it from a scene or an asset, as the start program does.
		public static T Fill<T>(T target, string field_name, object value)
		{
			return Priterix.Boot.BootScene.Fill(target, field_name, value);
		}
	}
}
