// Test helpers: does the engine's part for the tests, as the start program does it.
using UnityEngine;
using UnityEngine.SceneManagement;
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

		// Sets a serialized field the way the engine's loader fills it from a scene or an asset, as the start program does.
		public static T Fill<T>(T target, string field_name, object value)
		{
			return Priterix.Boot.BootScene.Fill(target, field_name, value);
		}
	}
}
