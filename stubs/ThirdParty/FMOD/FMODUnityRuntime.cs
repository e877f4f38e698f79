// Stand-in for the FMOD for Unity integration's runtime types (FMODUnity.RuntimeManager, StudioEventEmitter, RuntimeUtils): events are created and kept, nothing sounds.
using System;
using System.Collections.Generic;
using FMOD.Studio;
using UnityEngine;

namespace FMODUnity
{
	public static class RuntimeUtils
	{
		public static FMOD.VECTOR ToFMODVector(this Vector3 vec)
		{
			FMOD.VECTOR result;
			result.x = vec.x;
			result.y = vec.y;
			result.z = vec.z;
			return result;
		}

		public static FMOD.ATTRIBUTES_3D To3DAttributes(this Vector3 pos)
		{
			FMOD.ATTRIBUTES_3D attributes = new FMOD.ATTRIBUTES_3D();
			attributes.forward = ToFMODVector(Vector3.forward);
			attributes.up = ToFMODVector(Vector3.up);
			attributes.position = ToFMODVector(pos);
			return attributes;
		}

		public static FMOD.ATTRIBUTES_3D To3DAttributes(this Transform transform)
		{
			FMOD.ATTRIBUTES_3D attributes = new FMOD.ATTRIBUTES_3D();
			attributes.forward = ToFMODVector(transform.forward);
			attributes.up = ToFMODVector(transform.up);
			attributes.position = ToFMODVector(transform.position);
			return attributes;
		}
	}

	public static class RuntimeManager
	{
		public static EventInstance CreateInstance(string path)
		{
			if (string.IsNullOrEmpty(path))
			{
				// The real runtime throws EventNotFoundException here; Unity logs it and carries on.
				Debug.LogError("[FMOD] Event not found: '" + path + "'");
				return new EventInstance();
			}
			// Any non-empty path is handed to EventInstance.Create without a lookup. The real
			// runtime first resolves the path to an event GUID and throws EventNotFoundException
			// when no event matches.
			return EventInstance.Create(path);
		}

		public static void PlayOneShot(string path, Vector3 position = default(Vector3))
		{
			EventInstance instance = CreateInstance(path);
			instance.set3DAttributes(position.To3DAttributes());
			instance.start();
			instance.release();
		}

		public static void PlayOneShotAttached(string path, GameObject gameObject)
		{
			EventInstance instance = CreateInstance(path);
			instance.set3DAttributes(gameObject.transform.To3DAttributes());
			instance.start();
			instance.release();
		}
	}

	public class StudioEventEmitter : MonoBehaviour
	{
		public string Event = "";
		public bool AllowFadeout = true;

		EventInstance instance_;
		string instance_path_;
		readonly Dictionary<string, float> parameters_ = new Dictionary<string, float>();

		public EventInstance EventInstance
		{
			get { return instance_; }
		}

		public void Play()
		{
			if (string.IsNullOrEmpty(Event))
			{
				return;
			}
			if (!instance_.isValid() || instance_path_ != Event)
			{
				instance_.release();
				instance_ = RuntimeManager.CreateInstance(Event);
				instance_path_ = Event;
			}
			foreach (KeyValuePair<string, float> parameter in parameters_)
			{
				instance_.setParameterValue(parameter.Key, parameter.Value);
			}
			instance_.set3DAttributes(transform.To3DAttributes());
			instance_.start();
		}

		public void Stop()
		{
			if (instance_.isValid())
			{
				instance_.stop(AllowFadeout ? STOP_MODE.ALLOWFADEOUT : STOP_MODE.IMMEDIATE);
				instance_.release();
			}
			instance_ = new EventInstance();
			instance_path_ = null;
		}

		public bool IsPlaying()
		{
			if (instance_.isValid())
			{
				PLAYBACK_STATE state;
				instance_.getPlaybackState(out state);
				return state != PLAYBACK_STATE.STOPPED;
			}
			return false;
		}

		public void SetParameter(string name, float value)
		{
			parameters_[name] = value;
			if (instance_.isValid())
			{
				instance_.setParameterValue(name, value);
			}
		}

		// Drops the instance made for the previous event path, so the next Play creates one for Event.
		public void ClearCache()
		{
			if (instance_.isValid())
			{
				instance_.release();
			}
			instance_ = new EventInstance();
			instance_path_ = null;
		}

		void Update()
		{
			if (instance_.isValid())
			{
				instance_.set3DAttributes(transform.To3DAttributes());
			}
		}

		void OnDestroy()
		{
			if (instance_.isValid())
			{
				instance_.stop(STOP_MODE.IMMEDIATE);
				instance_.release();
			}
		}
	}
}
