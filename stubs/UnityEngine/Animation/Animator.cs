// Stand-in for the Unity engine: Animator with held parameters and current states advanced by time, clips with events; nothing is posed or drawn.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{

	public sealed class AnimationEvent
	{
		public AnimationEvent()
		{
			functionName = string.Empty;
			stringParameter = string.Empty;
		}

		public float time { get; set; }
		public string functionName { get; set; }
		public string stringParameter { get; set; }
		public float floatParameter { get; set; }
		public int intParameter { get; set; }
		public Object objectReferenceParameter { get; set; }
		public SendMessageOptions messageOptions { get; set; }
		public AnimatorStateInfo animatorStateInfo { get; internal set; }
		public AnimatorClipInfo animatorClipInfo { get; internal set; }
		public bool isFiredByAnimator { get; internal set; }
	}

	public class Motion : Object
	{
		public virtual float averageDuration { get { return 0f; } }
		public virtual bool isLooping { get { return false; } }
		public bool legacy { get; set; }
	}

	public sealed class AnimationClip : Motion
	{
		private readonly List<AnimationEvent> events_ = new List<AnimationEvent>();
		private readonly List<KeyValuePair<string, AnimationCurve>> curves_ = new List<KeyValuePair<string, AnimationCurve>>();

		public float frameRate { get; set; } = 60f;
		public WrapMode wrapMode { get; set; }
		public Bounds localBounds { get; set; }
		public bool empty { get { return curves_.Count == 0; } }
		public override bool isLooping { get { return wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong; } }
		public override float averageDuration { get { return length; } }

		// The clip lasts until the last key of its curves.
		public float length
		{
			get
			{
				float result = 0f;
				for (int i = 0; i < curves_.Count; ++i)
				{
					AnimationCurve curve = curves_[i].Value;
					if (curve != null && curve.length > 0)
					{
						result = Math.Max(result, curve[curve.length - 1].time);
					}
				}
				return result;
			}
		}

		public AnimationEvent[] events
		{
			get { return events_.ToArray(); }
			set
			{
				events_.Clear();
				if (value != null)
				{
					events_.AddRange(value);
				}
				events_.Sort((a, b) => a.time.CompareTo(b.time));
			}
		}

		public void AddEvent(AnimationEvent evt)
		{
			if (evt == null)
			{
				throw new ArgumentNullException("evt");
			}
			events_.Add(evt);
			events_.Sort((a, b) => a.time.CompareTo(b.time));
		}

		internal List<AnimationEvent> EventList { get { return events_; } }

		// relativePath "" is the sampled object itself; Transform curves on m_LocalPosition / m_LocalScale are applied by SampleAnimation.
		public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve)
		{
			// Curves are stored for any clip here. At runtime Unity honours SetCurve only on
			// legacy clips.
			string key = (relativePath ?? string.Empty) + "|" + (type != null ? type.Name : string.Empty) + "|" + propertyName;
			curves_.RemoveAll(p => p.Key == key);
			if (curve != null)
			{
				curves_.Add(new KeyValuePair<string, AnimationCurve>(key, curve));
			}
		}

		public void ClearCurves()
		{
			curves_.Clear();
		}

		/// <summary>
		/// Does nothing here, as no rotation curves are sampled. In Unity it realigns quaternion
		/// keys so that rotations interpolate along the shortest path.
		/// </summary>
		public void EnsureQuaternionContinuity()
		{
		}

		public void SampleAnimation(GameObject go, float time)
		{
			if (go == null)
			{
				return;
			}
			for (int i = 0; i < curves_.Count; ++i)
			{
				string[] parts = curves_[i].Key.Split('|');
				if (parts[1] != "Transform")
				{
					continue;
				}
				Transform target = parts[0].Length == 0 ? go.transform : go.transform.Find(parts[0]);
				if (target == null)
				{
					continue;
				}
				float value = curves_[i].Value.Evaluate(time);
				string property = parts[2].StartsWith("m_") ? parts[2].Substring(2) : parts[2];
				int dot = property.LastIndexOf('.');
				if (dot < 0)
				{
					continue;
				}
				string member = property.Substring(0, dot).ToLowerInvariant();
				char axis = property[dot + 1];
				if (member == "localposition")
				{
					target.localPosition = SetAxis(target.localPosition, axis, value);
				}
				else if (member == "localscale")
				{
					target.localScale = SetAxis(target.localScale, axis, value);
				}
			}
		}

		private static Vector3 SetAxis(Vector3 v, char axis, float value)
		{
			if (axis == 'x')
			{
				v.x = value;
			}
			else if (axis == 'y')
			{
				v.y = value;
			}
			else if (axis == 'z')
			{
				v.z = value;
			}
			return v;
		}
	}

	public class RuntimeAnimatorController : Object
	{
		internal readonly List<AnimationClip> clips_ = new List<AnimationClip>();

		protected RuntimeAnimatorController()
		{
		}

		public virtual AnimationClip[] animationClips { get { return clips_.ToArray(); } }

		internal virtual AnimationClip FindClip(string name)
		{
			for (int i = 0; i < clips_.Count; ++i)
			{
				if (clips_[i] != null && clips_[i].name == name)
				{
					return clips_[i];
				}
			}
			return null;
		}
	}

	public class AnimatorOverrideController : RuntimeAnimatorController
	{
		private readonly Dictionary<string, AnimationClip> overrides_ = new Dictionary<string, AnimationClip>();

		public AnimatorOverrideController()
		{
		}

		public AnimatorOverrideController(RuntimeAnimatorController controller)
		{
			runtimeAnimatorController = controller;
		}

		public RuntimeAnimatorController runtimeAnimatorController { get; set; }
		public int overridesCount { get { return runtimeAnimatorController != null ? runtimeAnimatorController.animationClips.Length : 0; } }

		public AnimationClip this[string name]
		{
			get
			{
				AnimationClip clip;
				if (overrides_.TryGetValue(name, out clip))
				{
					return clip;
				}
				return runtimeAnimatorController != null ? runtimeAnimatorController.FindClip(name) : null;
			}
			set { overrides_[name] = value; }
		}

		public AnimationClip this[AnimationClip clip]
		{
			get { return clip != null ? this[clip.name] : null; }
			set
			{
				if (clip != null)
				{
					this[clip.name] = value;
				}
			}
		}

		public override AnimationClip[] animationClips
		{
			get
			{
				if (runtimeAnimatorController == null)
				{
					return new AnimationClip[0];
				}
				AnimationClip[] originals = runtimeAnimatorController.animationClips;
				for (int i = 0; i < originals.Length; ++i)
				{
					AnimationClip replacement;
					if (originals[i] != null && overrides_.TryGetValue(originals[i].name, out replacement) && replacement != null)
					{
						originals[i] = replacement;
					}
				}
				return originals;
			}
		}

		internal override AnimationClip FindClip(string name)
		{
			return this[name];
		}

		public void GetOverrides(List<KeyValuePair<AnimationClip, AnimationClip>> overrides)
		{
			overrides.Clear();
			if (runtimeAnimatorController == null)
			{
				return;
			}
			foreach (AnimationClip original in runtimeAnimatorController.animationClips)
			{
				AnimationClip replacement;
				overrides_.TryGetValue(original != null ? original.name : string.Empty, out replacement);
				overrides.Add(new KeyValuePair<AnimationClip, AnimationClip>(original, replacement));
			}
		}

		public void ApplyOverrides(IList<KeyValuePair<AnimationClip, AnimationClip>> overrides)
		{
			for (int i = 0; i < overrides.Count; ++i)
			{
				this[overrides[i].Key] = overrides[i].Value;
			}
		}
	}

	public struct AnimatorStateInfo
	{
		internal int full_path_hash_;
		internal int short_name_hash_;
		internal int tag_hash_;
		internal float normalized_time_;
		internal float length_;
		internal float speed_;
		internal float speed_multiplier_;
		internal bool loop_;

		public int fullPathHash { get { return full_path_hash_; } }
		public int nameHash { get { return full_path_hash_; } }
		public int shortNameHash { get { return short_name_hash_; } }
		public int tagHash { get { return tag_hash_; } }
		public float normalizedTime { get { return normalized_time_; } }
		public float length { get { return length_; } }
		public float speed { get { return speed_; } }
		public float speedMultiplier { get { return speed_multiplier_; } }
		public bool loop { get { return loop_; } }

		public bool IsName(string name)
		{
			int hash = Animator.StringToHash(name);
			return hash == full_path_hash_ || hash == short_name_hash_;
		}

		public bool IsTag(string tag)
		{
			return Animator.StringToHash(tag) == tag_hash_;
		}
	}

	public struct AnimatorClipInfo
	{
		internal AnimationClip clip_;
		internal float weight_;

		public AnimationClip clip { get { return clip_; } }
		public float weight { get { return weight_; } }
	}

	public enum AnimatorControllerParameterType
	{
		Float = 1,
		Int = 3,
		Bool = 4,
		Trigger = 9
	}

	public sealed class AnimatorControllerParameter
	{
		public string name { get; set; }
		public int nameHash { get { return Animator.StringToHash(name); } }
		public AnimatorControllerParameterType type { get; set; }
		public float defaultFloat { get; set; }
		public int defaultInt { get; set; }
		public bool defaultBool { get; set; }
	}

	public enum AnimatorUpdateMode
	{
		Normal = 0,
		AnimatePhysics = 1,
		UnscaledTime = 2
	}

	public enum AnimatorCullingMode
	{
		AlwaysAnimate = 0,
		CullUpdateTransforms = 1,
		CullCompletely = 2
	}

	public sealed class Animator : Behaviour
	{
		private sealed class LayerState
		{
			public string name;
			public float weight;
			public int state_hash;
			public int full_path_hash;
			public AnimationClip clip;
			public float time;
			public bool has_state;
		}

		private sealed class Parameter
		{
			public string name;
			public AnimatorControllerParameterType type;
			public float value;
		}

		internal static readonly List<Animator> sAll = new List<Animator>();
		private static readonly Dictionary<int, string> hash_names_ = new Dictionary<int, string>();
		private static uint[] crc_table_;

		private readonly List<LayerState> layers_ = new List<LayerState>();
		private readonly Dictionary<int, Parameter> parameters_ = new Dictionary<int, Parameter>();
		private RuntimeAnimatorController controller_;
		private bool is_stopped_;

		public Animator()
		{
			sAll.Add(this);
		}

		public float speed { get; set; } = 1f;
		public AnimatorUpdateMode updateMode { get; set; }
		public AnimatorCullingMode cullingMode { get; set; }
		public bool applyRootMotion { get; set; }
		/// <summary>
		/// Not read: disabling and re-enabling an animator here keeps its state and parameters.
		/// Unity resets them on disable unless this is set.
		/// </summary>
		public bool keepAnimatorControllerStateOnDisable { get; set; }
		public bool fireEvents { get; set; } = true;
		public bool logWarnings { get; set; } = true;
		public bool isInitialized { get { return controller_ != null; } }
		public float playbackTime { get; set; } = -1f;
		public int layerCount { get { return Math.Max(1, layers_.Count); } }

		public RuntimeAnimatorController runtimeAnimatorController
		{
			get { return controller_; }
			set
			{
				controller_ = value;
				Rebind();
			}
		}

		/// <summary>
		/// Lists only parameters written through a setter since the last Rebind, with zero
		/// defaults. Unity lists every parameter the controller declares, with its defaults.
		/// </summary>
		public AnimatorControllerParameter[] parameters
		{
			get
			{
				List<AnimatorControllerParameter> result = new List<AnimatorControllerParameter>();
				foreach (Parameter p in parameters_.Values)
				{
					result.Add(new AnimatorControllerParameter { name = p.name, type = p.type });
				}
				return result.ToArray();
			}
		}

		public int parameterCount { get { return parameters_.Count; } }

		public AnimatorControllerParameter GetParameter(int index)
		{
			return parameters[index];
		}

		// The engine's state and parameter hash: CRC-32 of the name.
		public static int StringToHash(string name)
		{
			if (name == null)
			{
				name = string.Empty;
			}
			if (crc_table_ == null)
			{
				uint[] table = new uint[256];
				for (uint n = 0; n < 256; ++n)
				{
					uint c = n;
					for (int b = 0; b < 8; ++b)
					{
						c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
					}
					table[n] = c;
				}
				crc_table_ = table;
			}
			byte[] bytes = System.Text.Encoding.UTF8.GetBytes(name);
			uint crc = 0xFFFFFFFFu;
			for (int i = 0; i < bytes.Length; ++i)
			{
				crc = crc_table_[(crc ^ bytes[i]) & 0xFF] ^ (crc >> 8);
			}
			int hash = (int)(crc ^ 0xFFFFFFFFu);
			lock (hash_names_)
			{
				hash_names_[hash] = name;
			}
			return hash;
		}

		private static string HashToName(int hash)
		{
			lock (hash_names_)
			{
				string name;
				return hash_names_.TryGetValue(hash, out name) ? name : null;
			}
		}

		/// <summary>
		/// Any index works here: a negative one means the base layer, and a missing layer is made
		/// on demand, so reading layer 3 alone makes layerCount 4. In Unity the layers are the
		/// controller's own.
		/// </summary>
		private LayerState GetLayer(int index)
		{
			if (index < 0)
			{
				index = 0;
			}
			while (layers_.Count <= index)
			{
				int i = layers_.Count;
				layers_.Add(new LayerState { name = i == 0 ? "Base Layer" : "Layer " + i, weight = i == 0 ? 1f : 0f });
			}
			return layers_[index];
		}

		#region Parameters

		/// <summary>
		/// The first write of any id creates the parameter, named from the hash table or the
		/// number, so a misspelt name goes unnoticed. Unity logs that the parameter does not exist
		/// and changes nothing.
		/// </summary>
		private Parameter GetOrAddParameter(int id, AnimatorControllerParameterType type)
		{
			Parameter p;
			if (!parameters_.TryGetValue(id, out p))
			{
				p = new Parameter { name = HashToName(id) ?? id.ToString(), type = type };
				parameters_.Add(id, p);
			}
			return p;
		}

		private float ReadParameter(int id)
		{
			Parameter p;
			return parameters_.TryGetValue(id, out p) ? p.value : 0f;
		}

		public void SetFloat(string name, float value) { GetOrAddParameter(StringToHash(name), AnimatorControllerParameterType.Float).value = value; }
		public void SetFloat(int id, float value) { GetOrAddParameter(id, AnimatorControllerParameterType.Float).value = value; }
		/// <summary>
		/// Damping is ignored: the value jumps to its target, where Unity moves it there over
		/// dampTime.
		/// </summary>
		public void SetFloat(string name, float value, float dampTime, float deltaTime) { SetFloat(name, value); }
		public void SetFloat(int id, float value, float dampTime, float deltaTime) { SetFloat(id, value); }
		public float GetFloat(string name) { return ReadParameter(StringToHash(name)); }
		public float GetFloat(int id) { return ReadParameter(id); }
		public void SetInteger(string name, int value) { GetOrAddParameter(StringToHash(name), AnimatorControllerParameterType.Int).value = value; }
		public void SetInteger(int id, int value) { GetOrAddParameter(id, AnimatorControllerParameterType.Int).value = value; }
		public int GetInteger(string name) { return (int)ReadParameter(StringToHash(name)); }
		public int GetInteger(int id) { return (int)ReadParameter(id); }
		public void SetBool(string name, bool value) { GetOrAddParameter(StringToHash(name), AnimatorControllerParameterType.Bool).value = value ? 1f : 0f; }
		public void SetBool(int id, bool value) { GetOrAddParameter(id, AnimatorControllerParameterType.Bool).value = value ? 1f : 0f; }
		public bool GetBool(string name) { return ReadParameter(StringToHash(name)) != 0f; }
		public bool GetBool(int id) { return ReadParameter(id) != 0f; }
		/// <summary>
		/// A trigger stays set until ResetTrigger or Rebind, since no transition here consumes it
		/// as one does in Unity.
		/// </summary>
		public void SetTrigger(string name) { GetOrAddParameter(StringToHash(name), AnimatorControllerParameterType.Trigger).value = 1f; }
		public void SetTrigger(int id) { GetOrAddParameter(id, AnimatorControllerParameterType.Trigger).value = 1f; }
		public void ResetTrigger(string name) { GetOrAddParameter(StringToHash(name), AnimatorControllerParameterType.Trigger).value = 0f; }
		public void ResetTrigger(int id) { GetOrAddParameter(id, AnimatorControllerParameterType.Trigger).value = 0f; }

		#endregion

		#region Layers

		public string GetLayerName(int layerIndex)
		{
			return GetLayer(layerIndex).name;
		}

		public int GetLayerIndex(string layerName)
		{
			for (int i = 0; i < layerCount; ++i)
			{
				if (GetLayer(i).name == layerName)
				{
					return i;
				}
			}
			return -1;
		}

		public float GetLayerWeight(int layerIndex)
		{
			return GetLayer(layerIndex).weight;
		}

		public void SetLayerWeight(int layerIndex, float weight)
		{
			GetLayer(layerIndex).weight = weight;
		}

		#endregion

		#region States

		private float LengthOf(LayerState layer)
		{
			// A state without a clip of known length lasts one second, as an empty state does in the engine.
			if (layer.clip != null && layer.clip.length > 0f)
			{
				return layer.clip.length;
			}
			return 1f;
		}

		private AnimationClip FindClip(int state_hash)
		{
			if (controller_ == null)
			{
				return null;
			}
			string name = HashToName(state_hash);
			if (name != null)
			{
				int dot = name.LastIndexOf('.');
				AnimationClip clip = controller_.FindClip(dot >= 0 ? name.Substring(dot + 1) : name);
				if (clip != null)
				{
					return clip;
				}
			}
			foreach (AnimationClip clip in controller_.animationClips)
			{
				if (clip != null && StringToHash(clip.name) == state_hash)
				{
					return clip;
				}
			}
			return null;
		}

		private void EnterState(int layerIndex, int stateNameHash, float normalizedTime, bool restartIfSame)
		{
			LayerState layer = GetLayer(layerIndex);
			string name = HashToName(stateNameHash);
			int short_hash = stateNameHash;
			int full_hash = stateNameHash;
			if (name != null)
			{
				int dot = name.LastIndexOf('.');
				if (dot >= 0)
				{
					short_hash = StringToHash(name.Substring(dot + 1));
				}
				else
				{
					full_hash = StringToHash(layer.name + "." + name);
				}
			}
			bool same = layer.has_state && layer.state_hash == short_hash;
			is_stopped_ = false;
			if (same && !restartIfSame && float.IsNegativeInfinity(normalizedTime))
			{
				return;
			}
			layer.has_state = true;
			layer.state_hash = short_hash;
			layer.full_path_hash = full_hash;
			layer.clip = FindClip(stateNameHash) ?? FindClip(short_hash);
			float start = float.IsNegativeInfinity(normalizedTime) || float.IsNaN(normalizedTime) ? 0f : normalizedTime;
			layer.time = start * LengthOf(layer);
		}

		public void Play(string stateName) { Play(StringToHash(stateName), -1, float.NegativeInfinity); }
		public void Play(string stateName, int layer) { Play(StringToHash(stateName), layer, float.NegativeInfinity); }
		public void Play(string stateName, int layer, float normalizedTime) { Play(StringToHash(stateName), layer, normalizedTime); }
		public void Play(int stateNameHash) { Play(stateNameHash, -1, float.NegativeInfinity); }
		public void Play(int stateNameHash, int layer) { Play(stateNameHash, layer, float.NegativeInfinity); }

		/// <summary>
		/// The change is immediate, so GetCurrentAnimatorStateInfo reports the new state at once,
		/// and layer -1 means the base layer. Unity applies Play at the next animator update and,
		/// with layer -1, plays the first state of that name in any layer.
		/// </summary>
		public void Play(int stateNameHash, int layer, float normalizedTime)
		{
			EnterState(layer, stateNameHash, normalizedTime, false);
		}

		public void PlayInFixedTime(string stateName, int layer = -1, float fixedTime = float.NegativeInfinity)
		{
			PlayInFixedTime(StringToHash(stateName), layer, fixedTime);
		}

		public void PlayInFixedTime(int stateNameHash, int layer = -1, float fixedTime = float.NegativeInfinity)
		{
			EnterState(layer, stateNameHash, float.NegativeInfinity, false);
			if (!float.IsNegativeInfinity(fixedTime))
			{
				GetLayer(layer).time = fixedTime;
			}
		}

		public void CrossFade(string stateName, float normalizedTransitionDuration, int layer = -1, float normalizedTimeOffset = float.NegativeInfinity, float normalizedTransitionTime = 0f)
		{
			CrossFade(StringToHash(stateName), normalizedTransitionDuration, layer, normalizedTimeOffset, normalizedTransitionTime);
		}

		/// <summary>
		/// No blending happens: the state is restarted at once, the duration is unused and
		/// IsInTransition stays false. Unity fades between the two states over the transition.
		/// </summary>
		public void CrossFade(int stateHashName, float normalizedTransitionDuration, int layer = -1, float normalizedTimeOffset = float.NegativeInfinity, float normalizedTransitionTime = 0f)
		{
			EnterState(layer, stateHashName, float.IsNegativeInfinity(normalizedTimeOffset) ? 0f : normalizedTimeOffset, true);
		}

		public void CrossFadeInFixedTime(string stateName, float fixedTransitionDuration, int layer = -1, float fixedTimeOffset = 0f, float normalizedTransitionTime = 0f)
		{
			CrossFadeInFixedTime(StringToHash(stateName), fixedTransitionDuration, layer, fixedTimeOffset, normalizedTransitionTime);
		}

		public void CrossFadeInFixedTime(int stateHashName, float fixedTransitionDuration, int layer = -1, float fixedTimeOffset = 0f, float normalizedTransitionTime = 0f)
		{
			EnterState(layer, stateHashName, 0f, true);
			GetLayer(layer).time = fixedTimeOffset;
		}

		/// <summary>
		/// A state counts as present if it is the layer's current one or a controller clip's name
		/// hashes to it. Unity checks the controller's states, whose names need not match their
		/// clips.
		/// </summary>
		public bool HasState(int layerIndex, int stateID)
		{
			if (controller_ == null)
			{
				return false;
			}
			LayerState layer = GetLayer(layerIndex);
			return (layer.has_state && (layer.state_hash == stateID || layer.full_path_hash == stateID)) || FindClip(stateID) != null;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			LayerState layer = GetLayer(layerIndex);
			AnimatorStateInfo info = new AnimatorStateInfo();
			if (!layer.has_state)
			{
				return info;
			}
			float length = LengthOf(layer);
			info.full_path_hash_ = layer.full_path_hash;
			info.short_name_hash_ = layer.state_hash;
			info.length_ = length;
			info.normalized_time_ = layer.time / length;
			info.speed_ = 1f;
			info.speed_multiplier_ = 1f;
			info.loop_ = layer.clip != null && layer.clip.isLooping;
			return info;
		}

		public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo();
		}

		public bool IsInTransition(int layerIndex)
		{
			return false;
		}

		public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
		{
			LayerState layer = GetLayer(layerIndex);
			if (layer.clip == null)
			{
				return new AnimatorClipInfo[0];
			}
			return new AnimatorClipInfo[] { new AnimatorClipInfo { clip_ = layer.clip, weight_ = 1f } };
		}

		public int GetCurrentAnimatorClipInfoCount(int layerIndex)
		{
			return GetLayer(layerIndex).clip != null ? 1 : 0;
		}

		// Old API: sets the time (seconds) of the current state of the base layer.
		public void SetTime(double time)
		{
			GetLayer(0).time = (float)time;
		}

		public double GetTime()
		{
			return GetLayer(0).time;
		}

		public void Stop()
		{
			is_stopped_ = true;
		}

		/// <summary>
		/// Empty, since there is no recorder here. In Unity this switches the animator to replay
		/// recorded frames at playbackTime.
		/// </summary>
		public void StartPlayback()
		{
		}

		public void StopPlayback()
		{
		}

		// Back to the controller's default state (its first clip) with default parameter values.
		public void Rebind()
		{
			parameters_.Clear();
			layers_.Clear();
			is_stopped_ = false;
			if (controller_ != null)
			{
				AnimationClip[] clips = controller_.animationClips;
				if (clips.Length > 0 && clips[0] != null)
				{
					EnterState(0, StringToHash(clips[0].name), 0f, true);
				}
			}
		}

		#endregion

		#region Update

		public void Update(float deltaTime)
		{
			if (is_stopped_)
			{
				return;
			}
			float step = deltaTime * speed;
			for (int i = 0; i < layers_.Count; ++i)
			{
				LayerState layer = layers_[i];
				if (!layer.has_state)
				{
					continue;
				}
				float before = layer.time;
				layer.time += step;
				if (fireEvents && layer.clip != null && step > 0f)
				{
					FireEvents(i, layer, before, layer.time);
				}
			}
		}

		private void FireEvents(int layerIndex, LayerState layer, float from, float to)
		{
			List<AnimationEvent> events = layer.clip.EventList;
			if (events.Count == 0)
			{
				return;
			}
			float length = LengthOf(layer);
			bool loop = layer.clip.isLooping;
			int first_cycle = loop ? (int)Math.Floor(from / length) : 0;
			int last_cycle = loop ? (int)Math.Floor(to / length) : 0;
			int state_hash = layer.state_hash;
			for (int cycle = first_cycle; cycle <= last_cycle; ++cycle)
			{
				float offset = cycle * length;
				for (int e = 0; e < events.Count; ++e)
				{
					float t = events[e].time + offset;
					bool crossed = from == 0f && t == 0f ? true : (t > from && t <= to);
					if (!crossed)
					{
						continue;
					}
					events[e].isFiredByAnimator = true;
					events[e].animatorStateInfo = GetCurrentAnimatorStateInfo(layerIndex);
					events[e].animatorClipInfo = new AnimatorClipInfo { clip_ = layer.clip, weight_ = 1f };
					SendAnimationEvent(events[e]);
					if (!layer.has_state || layer.state_hash != state_hash || layer.time != to)
					{
						return;
					}
				}
			}
		}

		private void SendAnimationEvent(AnimationEvent evt)
		{
			if (string.IsNullOrEmpty(evt.functionName))
			{
				return;
			}
			bool received = false;
			MonoBehaviour[] behaviours = gameObject.GetComponents<MonoBehaviour>();
			for (int i = 0; i < behaviours.Length; ++i)
			{
				MonoBehaviour behaviour = behaviours[i];
				if (behaviour == null)
				{
					continue;
				}
				for (Type t = behaviour.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					MethodInfo method = null;
					foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (candidate.Name == evt.functionName && candidate.GetParameters().Length <= 1)
						{
							method = candidate;
							break;
						}
					}
					if (method == null)
					{
						continue;
					}
					ParameterInfo[] ps = method.GetParameters();
					object[] args = new object[ps.Length];
					if (ps.Length == 1)
					{
						Type p = ps[0].ParameterType;
						if (p == typeof(AnimationEvent)) args[0] = evt;
						else if (p == typeof(string)) args[0] = evt.stringParameter;
						else if (p == typeof(float)) args[0] = evt.floatParameter;
						else if (p == typeof(int)) args[0] = evt.intParameter;
						else if (p.IsEnum) args[0] = Enum.ToObject(p, evt.intParameter);
						else if (typeof(Object).IsAssignableFrom(p)) args[0] = evt.objectReferenceParameter;
						else continue;
					}
					try
					{
						method.Invoke(behaviour, args);
					}
					catch (TargetInvocationException e)
					{
						Debug.LogException(e.InnerException ?? e);
					}
					received = true;
					break;
				}
			}
			if (!received && evt.messageOptions == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("AnimationEvent '" + evt.functionName + "' on animator " + name + " has no receiver.");
			}
		}

		// The engine's animation step of a frame: each enabled animator advances by the frame's time.
		internal static void UpdateAll(float deltaTime, float unscaledDeltaTime)
		{
			// cullingMode is not read, and AnimatePhysics animators step here with the frame's
			// scaled time. Unity steps those in the physics loop.
			sAll.RemoveAll(a => a == null);
			Animator[] animators = sAll.ToArray();
			for (int i = 0; i < animators.Length; ++i)
			{
				Animator animator = animators[i];
				if (animator != null && animator.isActiveAndEnabled)
				{
					animator.Update(animator.updateMode == AnimatorUpdateMode.UnscaledTime ? unscaledDeltaTime : deltaTime);
				}
			}
		}

		#endregion
	}
}
