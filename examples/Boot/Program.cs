// The start: does the engine's part for the game's first scene and no more. It builds the scene's objects in code
// (there are no scene files), fills their serialized fields as the engine's loader does, steps frames, gives the
// input named on the command line or standard input, and prints what the game does.
//
//   dotnet run --project examples/Boot [--frames N] [--data DIR] [--key FRAME:KEYCODE ...] [--click FRAME:X,Y ...] [--stdin] [--story] [--trace DIR] [--read-trace FILE] [--seed N] [--joystick]
//
// --data DIR  : the folder that Application.persistentDataPath points at (default: ./boot-data).
// --key F:K   : holds key K (a name of the stand-in's UnityEngine.KeyCode) down for frame F. With --stdin, lines "F K" do the same.
// --click F:X,Y : moves the mouse to screen pixel (X, Y) at frame F and clicks there (Mouse0 down for frame F). With --stdin,
//               lines "F click X,Y" do the same.
// --story     : the scene holds the main story, which takes a new game from the start screen into the tutorial.
// --trace DIR : the Cave's level scene records its level trace into a folder of DIR.
// --read-trace FILE : the boot scene reads a recorded level trace (matrix.log) back, printing each step.
// --labels L,...: the Cave's first level carries these level labels (LevelLabelEnum names) in place of its own.
// --seed N    : seeds the engine's Random (as Random.InitState), so a procedural level comes out the same each run.
// --joystick  : the scene's input foundation holds a gamepad's menu layout (joystick mode, the pad's buttons).
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Priterix.Boot
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			int frames = 600;
			bool story = false;
			bool joystick = false;
			string trace_directory = null;
			string trace_log = null;
			List<Priterix.LevelGeneration.LevelLabelEnum> labels = new List<Priterix.LevelGeneration.LevelLabelEnum>();
			string data_path = Path.Combine(Directory.GetCurrentDirectory(), "boot-data");
			Dictionary<int, List<KeyCode>> keys = new Dictionary<int, List<KeyCode>>();
			Dictionary<int, Vector3> clicks = new Dictionary<int, Vector3>();
			for (int i = 0; i < args.Length; ++i)
			{
				switch (args[i])
				{
					case "--frames":
						frames = int.Parse(args[++i]);
						break;
					case "--data":
						data_path = Path.GetFullPath(args[++i]);
						break;
					case "--key":
						AddKey(keys, args[++i].Replace(':', ' '));
						break;
					case "--click":
						AddClick(keys, clicks, args[++i].Replace(":", " click "));
						break;
					case "--story":
						story = true;
						break;
					case "--trace":
						trace_directory = Path.GetFullPath(args[++i]);
						break;
					case "--read-trace":
						trace_log = Path.GetFullPath(args[++i]);
						break;
					case "--joystick":
						joystick = true;
						break;
					case "--labels":
						foreach (string label in args[++i].Split(','))
						{
							labels.Add(Enum.Parse<Priterix.LevelGeneration.LevelLabelEnum>(label.Trim()));
						}
						break;
					case "--seed":
						UnityEngine.Random.InitState(int.Parse(args[++i]));
						break;
					case "--stdin":
						for (string line = Console.In.ReadLine(); line != null; line = Console.In.ReadLine())
						{
							if (line.Contains("click"))
							{
								AddClick(keys, clicks, line);
							}
							else if (line.Trim().Length > 0)
							{
								AddKey(keys, line);
							}
						}
						break;
					default:
						Console.Error.WriteLine("Unknown argument: " + args[i]);
						return 2;
				}
			}

			// As a built player does, the program runs in its own folder, where the game's default save (default.sav) lies.
			Directory.SetCurrentDirectory(AppContext.BaseDirectory);
			Environment.SetEnvironmentVariable("PRITERIX_DATA_PATH", data_path);
			Console.WriteLine("[boot] save folder: " + Application.persistentDataPath);

			BootScene scene = new BootScene(story) { pTraceDirectory = trace_directory, pTraceLog = trace_log, pJoystick = joystick, pLevelLabels = labels };
			scene.Start();

			List<KeyCode> held = new List<KeyCode>();
			for (int frame = 0; frame < frames && !Application.quitRequested; ++frame)
			{
				foreach (KeyCode key in held)
				{
					Input.SetKey(key, false);
				}
				held.Clear();
				Vector3 click;
				if (clicks.TryGetValue(frame, out click))
				{
					Input.mousePosition = click;
					Console.WriteLine("[input] frame " + frame + ": mouse at (" + click.x + ", " + click.y + ")");
				}
				List<KeyCode> pressed;
				if (keys.TryGetValue(frame, out pressed))
				{
					foreach (KeyCode key in pressed)
					{
						Console.WriteLine("[input] frame " + frame + ": " + key);
						Input.SetKey(key, true);
						held.Add(key);
					}
				}
				EngineLoop.StepFrame();
				scene.Report(frame);
			}
			Console.WriteLine("[boot] stopped after " + UnityEngine.Time.frameCount + " frames");
			return 0;
		}

		// "F click X,Y": the mouse moves to (X, Y) and its left button is pressed at frame F.
		private static void AddClick(Dictionary<int, List<KeyCode>> keys, Dictionary<int, Vector3> clicks, string line)
		{
			string[] parts = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			string[] position = parts[2].Split(',');
			clicks[int.Parse(parts[0])] = new Vector3(float.Parse(position[0], System.Globalization.CultureInfo.InvariantCulture), float.Parse(position[1], System.Globalization.CultureInfo.InvariantCulture), 0f);
			AddKey(keys, parts[0] + " " + KeyCode.Mouse0);
		}

		private static void AddKey(Dictionary<int, List<KeyCode>> keys, string frame_and_key)
		{
			string[] parts = frame_and_key.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			int frame = int.Parse(parts[0]);
			KeyCode key;
			if (!Enum.TryParse(parts[1], out key) || !Enum.IsDefined(key))
			{
				Console.Error.WriteLine("Unknown key name: " + parts[1] + " (the keys are the names of the engine stand-in's UnityEngine.KeyCode)");
				Environment.Exit(2);
			}
			if (!keys.ContainsKey(frame))
			{
				keys[frame] = new List<KeyCode>();
			}
			keys[frame].Add(key);
		}
	}
}
