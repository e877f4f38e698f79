/*
 * Wraps the engine clock and keeps five independent clocks whose speeds can change at run time.
 * Each TimeData builds its time from the engine's unscaled time, so its own scale is separate from
 * the engine time scale. The static constructor creates all five before first use, and GetTimeData
 * maps a TimeType to its clock.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.Profiling;
using UnityEngine.UI;

//Custom Time data class that keeps track of time offsets/modified time speeds and changes.
public static class Time
{
	public class TimeData
	{
		public float pTimeScale {
			get
			{
				return time_scale_;
			}
			set
			{
				// The marker must be taken before time_scale_ changes, so that it is computed at
				// the old speed. For example, at unscaled time 10 with scale 1, both markers
				// become 10; with scale 2, pTime reads 16 at unscaled time 13, with no jump at the
				// switch.
				effective_marker_ = pTime;
				real_time_marker_ = UnityEngine.Time.unscaledTime;
				time_scale_ = value;
			}
		}
		float real_time_marker_ = 0;
		float effective_marker_ = 0;
		float time_scale_ = 1;

		public float pTime {
			// This is the unscaled time since the last scale change, times the scale, plus the
			// clock value at that change. It starts equal to unscaledTime because both markers
			// start at 0 and the scale at 1.
			get { return (UnityEngine.Time.unscaledTime - real_time_marker_) * time_scale_ + effective_marker_; }
		}
		public float pDeltaTime
		{
			get
			{
				// deltaTime already includes the engine timeScale, so this delta follows both
				// scales, unlike pTime.
				return UnityEngine.Time.deltaTime * pTimeScale;
			}
		}
	}

	//Outward facing properties
	//Game realated time variable values.
	public static float realtimeSinceStartup2 { get { return UnityEngine.Time.realtimeSinceStartup; } }
	public static float smoothDeltaTime2 { get { return UnityEngine.Time.smoothDeltaTime; } }
	public static float time2 { get { return UnityEngine.Time.time; } }
	public static float deltaTime2 { get { return UnityEngine.Time.deltaTime; } }
	public static int frameCount { get { return UnityEngine.Time.frameCount; } }

	public static int renderedFrameCount { get { return UnityEngine.Time.renderedFrameCount; } }
	public static float timeScale2 { get { return UnityEngine.Time.timeScale; } set { UnityEngine.Time.timeScale = value; } }
	public static int captureFramerate2 { get { return UnityEngine.Time.captureFramerate; } set { UnityEngine.Time.captureFramerate = value; } }
	public static float unscaledTime2 { get { return UnityEngine.Time.unscaledTime; } }
	public static float unscaledDeltaTime2 { get { return UnityEngine.Time.unscaledDeltaTime; } }



	//These are custom usable time values. leaving these be or only modifiying the game time is usually all you want to change when in-game.
	public static TimeData pGame { get; private set; }
	public static TimeData pLevel { get; private set; }
	public static TimeData pPlayer { get; private set; }
	public static TimeData pEnemy { get; private set; }
	public static TimeData pWorld { get; private set; }

	public static TimeType[] pTypes { get; private set; }

	//The time value data described above.
	static Time()
	{
		// Level sits at index 0, ahead of Game.
		pTypes = new TimeType[5];

		pLevel = new TimeData();
		pTypes[0] = TimeType.Level;

		pGame = new TimeData ();
		pTypes [1] = TimeType.Game;

		pPlayer = new TimeData ();
		pTypes [2] = TimeType.Player;

		pEnemy = new TimeData ();
		pTypes [3] = TimeType.Enemy;

		pWorld = new TimeData ();
		pTypes [4] = TimeType.World;
	}

	public static TimeData GetTimeData(TimeType type)
	{
		switch (type)
		{
			case TimeType.Game:
				return pGame;
			case TimeType.Level:
				return pLevel;
			case TimeType.Player:
				return pPlayer;
			case TimeType.Enemy:
				return pEnemy;
			case TimeType.World:
				return pWorld;
			default:
				throw new System.Exception ("Time type not valid");
		}
	}
}
