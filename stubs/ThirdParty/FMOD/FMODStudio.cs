// Stand-in for the FMOD Studio C# API (FMOD, FMOD.Studio): no audio device; event instances keep their state (playing until stopped, parameters, 3D attributes).
// No bank can be had, so each event's audio is a blank placeholder: music, ambiences, loops and sounds play until stopped; a voice
// line (an event of a Narrations folder) is a one-shot whose placeholder lasts two seconds of the engine's unscaled time, after
// which it stops by itself.
using System;
using System.Collections.Generic;

namespace FMOD
{
	public enum RESULT
	{
		OK,
		ERR_INVALID_HANDLE,
		ERR_INVALID_PARAM,
		ERR_EVENT_NOTFOUND,
	}

	public struct VECTOR
	{
		public float x;
		public float y;
		public float z;
	}

	public struct ATTRIBUTES_3D
	{
		public VECTOR position;
		public VECTOR velocity;
		public VECTOR forward;
		public VECTOR up;
	}
}

namespace FMOD.Studio
{
	public enum PLAYBACK_STATE
	{
		PLAYING,
		SUSTAINING,
		STOPPED,
		STARTING,
		STOPPING,
	}

	public enum STOP_MODE
	{
		ALLOWFADEOUT,
		IMMEDIATE,
	}

	// A handle to one event instance; copies of the handle share the instance, as with the real API.
	public struct EventInstance
	{
		sealed class State
		{
			public string path;
			public PLAYBACK_STATE playback = PLAYBACK_STATE.STOPPED;
			public bool releaseRequested;
			public bool destroyed;
			public float started;
			public FMOD.ATTRIBUTES_3D attributes;
			public readonly Dictionary<string, float> parameters = new Dictionary<string, float>();
		}

		State state_;

		const float kVoiceLineLength = 2f;

		internal static EventInstance Create(string path)
		{
			EventInstance instance = new EventInstance();
			instance.state_ = new State { path = path };
			return instance;
		}

		public bool isValid()
		{
			if (state_ != null && state_.playback == PLAYBACK_STATE.PLAYING && state_.path.Contains("/Narrations/") && UnityEngine.Time.unscaledTime - state_.started >= kVoiceLineLength)
			{
				state_.playback = PLAYBACK_STATE.STOPPED;
				state_.destroyed = state_.releaseRequested;
			}
			return state_ != null && !state_.destroyed;
		}

		public FMOD.RESULT start()
		{
			if (!isValid())
			{
				return FMOD.RESULT.ERR_INVALID_HANDLE;
			}
			state_.playback = PLAYBACK_STATE.PLAYING;
			state_.started = UnityEngine.Time.unscaledTime;
			return FMOD.RESULT.OK;
		}

		public FMOD.RESULT stop(STOP_MODE mode)
		{
			if (!isValid())
			{
				return FMOD.RESULT.ERR_INVALID_HANDLE;
			}
			// Nothing is audible, so a fade-out ends at once.
			state_.playback = PLAYBACK_STATE.STOPPED;
			if (state_.releaseRequested)
			{
				state_.destroyed = true;
			}
			return FMOD.RESULT.OK;
		}

		public FMOD.RESULT release()
		{
			if (!isValid())
			{
				return FMOD.RESULT.ERR_INVALID_HANDLE;
			}
			// Destroyed once stopped; an instance still playing stays valid until then.
			state_.releaseRequested = true;
			if (state_.playback == PLAYBACK_STATE.STOPPED)
			{
				state_.destroyed = true;
			}
			return FMOD.RESULT.OK;
		}

		public FMOD.RESULT getPlaybackState(out PLAYBACK_STATE state)
		{
			if (!isValid())
			{
				state = PLAYBACK_STATE.STOPPED;
				return FMOD.RESULT.ERR_INVALID_HANDLE;
			}
			state = state_.playback;
			return FMOD.RESULT.OK;
		}

		public FMOD.RESULT setParameterValue(string name, float value)
		{
			if (!isValid())
			{
				return FMOD.RESULT.ERR_INVALID_HANDLE;
			}
			if (string.IsNullOrEmpty(name))
			{
				return FMOD.RESULT.ERR_INVALID_PARAM;
			}
			state_.parameters[name] = value;
			return FMOD.RESULT.OK;
		}

		public FMOD.RESULT getParameterValue(string name, out float value, out float finalvalue)
		{
			value = 0f;
			finalvalue = 0f;
			if (!isValid())
			{
				return FMOD.RESULT.ERR_INVALID_HANDLE;
			}
			if (name == null || !state_.parameters.TryGetValue(name, out value))
			{
				return FMOD.RESULT.ERR_INVALID_PARAM;
			}
			finalvalue = value;
			return FMOD.RESULT.OK;
		}

		public FMOD.RESULT set3DAttributes(FMOD.ATTRIBUTES_3D attributes)
		{
			if (!isValid())
			{
				return FMOD.RESULT.ERR_INVALID_HANDLE;
			}
			state_.attributes = attributes;
			return FMOD.RESULT.OK;
		}

		public FMOD.RESULT get3DAttributes(out FMOD.ATTRIBUTES_3D attributes)
		{
			attributes = isValid() ? state_.attributes : default(FMOD.ATTRIBUTES_3D);
			return isValid() ? FMOD.RESULT.OK : FMOD.RESULT.ERR_INVALID_HANDLE;
		}
	}
}
