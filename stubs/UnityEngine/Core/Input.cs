// Stand-in for the Unity engine's Input: key and mouse state the host sets, with pressed/released edges per frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0,
		LeftBracket = 91,
		Alpha0 = 48,
		Alpha1 = 49,
		Alpha2 = 50,
		Alpha3 = 51,
		Alpha4 = 52,
		Alpha5 = 53,
		Alpha6 = 54,
		Alpha7 = 55,
		Alpha8 = 56,
		Alpha9 = 57,
		A = 97,
		B = 98,
		C = 99,
		D = 100,
		E = 101,
		G = 103,
		H = 104,
		I = 105,
		J = 106,
		L = 108,
		O = 111,
		P = 112,
		R = 114,
		S = 115,
		T = 116,
		U = 117,
		X = 120,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276,
		Insert = 277,
		Home = 278,
		F1 = 282,
		F12 = 293,
		RightShift = 303,
		LeftControl = 306,
		Mouse0 = 323,
		Mouse1 = 324,
		Mouse2 = 325,
		JoystickButton0 = 330,
		JoystickButton1 = 331,
		JoystickButton2 = 332,
		JoystickButton3 = 333,
		JoystickButton4 = 334,
		JoystickButton5 = 335,
		JoystickButton7 = 337
	}

	public static class Input
	{
		private static readonly HashSet<KeyCode> sRequested = new HashSet<KeyCode>();
		private static HashSet<KeyCode> sHeld = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> sPressed = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> sReleased = new HashSet<KeyCode>();

		// Stand-in only: the host presses (true) or releases (false) a key; the game sees it from the next frame on.
		public static void SetKey(KeyCode key, bool pressed)
		{
			if (pressed)
			{
				sRequested.Add(key);
			}
			else
			{
				sRequested.Remove(key);
			}
		}

		// Called by EngineLoop.StepFrame: the keys pressed or released since the last frame become this frame's edges.
		internal static void BeginFrame()
		{
			sPressed.Clear();
			sReleased.Clear();
			foreach (KeyCode key in sRequested)
			{
				if (!sHeld.Contains(key))
				{
					sPressed.Add(key);
				}
			}
			foreach (KeyCode key in sHeld)
			{
				if (!sRequested.Contains(key))
				{
					sReleased.Add(key);
				}
			}
			sHeld = new HashSet<KeyCode>(sRequested);
		}

		public static bool GetKey(KeyCode key)
		{
			return sHeld.Contains(key);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return sPressed.Contains(key);
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return sReleased.Contains(key);
		}

		// Mouse buttons are the keys Mouse0 (left), Mouse1 (right), Mouse2 (middle), as in the engine.
		public static bool GetMouseButton(int button)
		{
			return GetKey(KeyCode.Mouse0 + button);
		}

		public static bool GetMouseButtonDown(int button)
		{
			return GetKeyDown(KeyCode.Mouse0 + button);
		}

		public static bool GetMouseButtonUp(int button)
		{
			return GetKeyUp(KeyCode.Mouse0 + button);
		}

		public static bool anyKey
		{
			get { return sHeld.Count > 0; }
		}

		public static bool anyKeyDown
		{
			get { return sPressed.Count > 0; }
		}

		// Settable in the stand-in only (the host moves the mouse); in screen pixels, as in the engine.
		public static Vector3 mousePosition { get; set; }
	}
}
