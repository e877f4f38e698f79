// Stand-in for the Unity engine's Application, Debug, Screen, Cursor and Resources as the scripts call them.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		private static string sPersistentDataPath;

		// The stand-in runs as a built player: play mode is always on and this is not the editor.
		public static bool isPlaying
		{
			get { return true; }
		}

		public static bool isEditor
		{
			get { return false; }
		}

		// PRITERIX_DATA_PATH if set, else a "Priterix" folder under the system temp folder; created on first use.
		public static string persistentDataPath
		{
			get
			{
				if (sPersistentDataPath == null)
				{
					string path = Environment.GetEnvironmentVariable("PRITERIX_DATA_PATH");
					if (string.IsNullOrEmpty(path))
					{
						path = Path.Combine(Path.GetTempPath(), "Priterix");
					}
					Directory.CreateDirectory(path);
					sPersistentDataPath = path.Replace('\\', '/');
				}
				return sPersistentDataPath;
			}
		}

		// The player's data folder: next to the program, as "<program>_Data" is next to a player.
		public static string dataPath
		{
			get { return Path.Combine(AppContext.BaseDirectory, "Data").Replace('\\', '/'); }
		}

		public static int targetFrameRate { get; set; } = -1;

		// Set by Quit: the host reads it and stops stepping frames. OnApplicationQuit is sent at the end of that frame.
		public static bool quitRequested { get; private set; }

		public static void Quit()
		{
			quitRequested = true;
		}

		// Nothing is rendered, so there is no screenshot to write.
		public static void CaptureScreenshot(string filename)
		{
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Write(null, message);
		}

		public static void Log(object message, Object context)
		{
			Write(null, message);
		}

		public static void LogWarning(object message)
		{
			Write("Warning: ", message);
		}

		public static void LogWarning(object message, Object context)
		{
			Write("Warning: ", message);
		}

		public static void LogError(object message)
		{
			Write("Error: ", message);
		}

		public static void LogError(object message, Object context)
		{
			Write("Error: ", message);
		}

		public static void LogException(Exception exception)
		{
			Write("Exception: ", StripLoopFrames(exception));
		}

		public static void LogException(Exception exception, Object context)
		{
			Write("Exception: ", StripLoopFrames(exception));
		}

		// The script's own frames are kept; the frames of the reflection call that ran the script message are not.
		private static string StripLoopFrames(Exception exception)
		{
			if (exception == null)
			{
				return null;
			}
			System.Text.StringBuilder text = new System.Text.StringBuilder();
			foreach (string line in exception.ToString().Split('\n'))
			{
				string trimmed = line.TrimStart();
				if (trimmed.StartsWith("at System.Reflection.", StringComparison.Ordinal) || trimmed.StartsWith("at InvokeStub_", StringComparison.Ordinal)
					|| trimmed.StartsWith("at UnityEngine.EngineLoop.Call(", StringComparison.Ordinal))
				{
					continue;
				}
				if (text.Length > 0)
				{
					text.Append('\n');
				}
				text.Append(line.TrimEnd('\r'));
			}
			return text.ToString();
		}

		// Pausing the editor: there is no editor.
		public static void Break()
		{
		}

		public static void DrawLine(Vector3 start, Vector3 end)
		{
		}

		public static void DrawRay(Vector3 start, Vector3 dir)
		{
		}

		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration)
		{
		}

		private static void Write(string prefix, object message)
		{
			string text = message == null ? "Null" : message.ToString();
			Console.Out.WriteLine(prefix == null ? text : prefix + text);
		}
	}

	public static class Screen
	{
		private static int sWidth = 1920;
		private static int sHeight = 1080;

		public static int width
		{
			get { return sWidth; }
		}

		public static int height
		{
			get { return sHeight; }
		}

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			sWidth = width;
			sHeight = height;
		}
	}

	public static class Cursor
	{
		public static bool visible { get; set; } = true;
	}

	public static class Resources
	{
		// There are no asset files in the stand-in: nothing is found.
		public static Object Load(string path)
		{
			return null;
		}
	}

	public class UnityException : Exception
	{
		public UnityException()
		{
		}

		public UnityException(string message) : base(message)
		{
		}
	}
}
