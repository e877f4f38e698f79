// Stand-in for the Unity engine's player loop: the one stand-in-only entry (StepFrame) and the object bookkeeping behind it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class EngineLoop
	{
		private static readonly List<GameObject> sGameObjects = new List<GameObject>();
		private static readonly List<ScriptableObject> sScriptableObjects = new List<ScriptableObject>();
		private static readonly List<Behaviour> sUpdaters = new List<Behaviour>();
		private static readonly List<Behaviour> sLateUpdaters = new List<Behaviour>();
		private static readonly List<Behaviour> sFixedUpdaters = new List<Behaviour>();
		private static readonly List<Behaviour> sPendingStarts = new List<Behaviour>();
		private static readonly List<Coroutine> sCoroutines = new List<Coroutine>();
		private static readonly List<PendingInvoke> sInvokes = new List<PendingInvoke>();
		private static readonly List<PendingDestroy> sDestroyQueue = new List<PendingDestroy>();
		private static bool sQuitDelivered;
		private static int sDeferWakeDepth;
		private static readonly List<Component> sDeferredComponents = new List<Component>();
		private static readonly List<GameObject> sDeferredActivations = new List<GameObject>();

		private struct PendingInvoke
		{
			public MonoBehaviour owner;
			public string method;
			public double due;
			public int frame;
		}

		private struct PendingDestroy
		{
			public Object target;
			public double due;
		}

		#region frame

		// Steps one frame the way the engine's player loop does: time, Start, fixed steps and physics,
		// Update, Invoke and coroutines, animators, LateUpdate, cameras, end-of-frame coroutines, then deferred destruction.
		public static void StepFrame(float deltaTime = 1f / 60f)
		{
			SceneManager.ProcessPendingLoads();
			Input.BeginFrame();
			// Unity takes each frame's length from the real clock; here it comes from the
			// deltaTime argument the host passes, which is 1/60 s unless given.
			Time.BeginFrame(deltaTime);
			RunPendingStarts();

			float fixed_step = Time.fixedDeltaTime;
			if (fixed_step > 0f)
			{
				while (Time.fixed_time_ + fixed_step <= Time.time_ + 1e-6)
				{
					Time.fixed_time_ += fixed_step;
					Time.in_fixed_step_ = true;
					RunMessage(sFixedUpdaters, ScriptMessages.FixedUpdateName);
					Guard(() => Physics2D.Simulate(fixed_step));
					Time.in_fixed_step_ = false;
					RunPendingStarts();
				}
			}

			RunMessage(sUpdaters, ScriptMessages.UpdateName);
			RunInvokes();
			RunCoroutines(Coroutine.WaitKind.NextFrame);
			Guard(() => Animator.UpdateAll(Time.deltaTime, Time.unscaledDeltaTime));
			RunMessage(sLateUpdaters, ScriptMessages.LateUpdateName);
			Guard(Camera.RenderFrame);
			RunCoroutines(Coroutine.WaitKind.EndOfFrame);
			// Unity carries out Destroy after the Update loop and before rendering. Here
			// destruction waits until after rendering and the end-of-frame coroutines, so anything
			// destroyed during the frame is removed only after both.
			ProcessDestroyQueue();
			if (Application.quitRequested && !sQuitDelivered)
			{
				sQuitDelivered = true;
				// Unity follows OnApplicationQuit with OnDisable and OnDestroy as it unloads the
				// scene. This stub sends only OnApplicationQuit here and leaves every object in
				// place.
				DeliverApplicationQuit();
			}
			Compact();
		}

		// An engine step that throws is logged and the frame goes on.
		private static void Guard(Action step)
		{
			try
			{
				step();
			}
			catch (Exception exception)
			{
				Debug.LogException(exception);
			}
		}

		private static void RunMessage(List<Behaviour> behaviours, string message)
		{
			int count = behaviours.Count;
			for (int i = 0; i < count && i < behaviours.Count; i++)
			{
				Behaviour behaviour = behaviours[i];
				if (behaviour.started_ && behaviour.enable_delivered_ && !behaviour.is_destroyed_)
				{
					Call(behaviour, ScriptMessages.Get(behaviour.GetType()).Find(message));
				}
			}
		}

		private static void RunPendingStarts()
		{
			while (sPendingStarts.Count > 0)
			{
				Behaviour[] batch = sPendingStarts.ToArray();
				sPendingStarts.Clear();
				foreach (Behaviour behaviour in batch)
				{
					behaviour.start_queued_ = false;
					if (behaviour.is_destroyed_ || behaviour.started_ || !behaviour.enable_delivered_)
					{
						continue;
					}
					behaviour.started_ = true;
					Call(behaviour, ScriptMessages.Get(behaviour.GetType()).Start);
				}
			}
		}

		private static void DeliverApplicationQuit()
		{
			foreach (GameObject game_object in sGameObjects.ToArray())
			{
				if (game_object.is_destroyed_ || !game_object.activeInHierarchy)
				{
					continue;
				}
				foreach (Component component in game_object.components_.ToArray())
				{
					if (component is Behaviour && !component.is_destroyed_)
					{
						Call(component, ScriptMessages.Get(component.GetType()).OnApplicationQuit);
					}
				}
			}
		}

		// Drops destroyed entries from the registries once a frame.
		private static void Compact()
		{
			sGameObjects.RemoveAll(g => g.is_destroyed_);
			sScriptableObjects.RemoveAll(s => s.is_destroyed_);
			sUpdaters.RemoveAll(b => b.is_destroyed_);
			sLateUpdaters.RemoveAll(b => b.is_destroyed_);
			sFixedUpdaters.RemoveAll(b => b.is_destroyed_);
			sCoroutines.RemoveAll(c => c.is_done_);
		}

		#endregion

		#region registration and lifecycle

		internal static void RegisterGameObject(GameObject game_object)
		{
			sGameObjects.Add(game_object);
		}

		internal static void RegisterScriptableObject(ScriptableObject scriptable_object)
		{
			sScriptableObjects.Add(scriptable_object);
		}

		internal static void AttachComponent(GameObject game_object, Component component)
		{
			component.game_object_ = game_object;
			game_object.components_.Add(component);
			if (component is Collider2D || component is Rigidbody2D)
			{
				Physics2D.Register(component);
			}
			if (sDeferWakeDepth > 0)
			{
				sDeferredComponents.Add(component);
			}
			Behaviour behaviour = component as Behaviour;
			if (behaviour != null)
			{
				ScriptMessages messages = ScriptMessages.Get(component.GetType());
				if (messages.Update != null)
				{
					sUpdaters.Add(behaviour);
				}
				if (messages.LateUpdate != null)
				{
					sLateUpdaters.Add(behaviour);
				}
				if (messages.FixedUpdate != null)
				{
					sFixedUpdaters.Add(behaviour);
				}
			}
		}

		// Awake once, then OnEnable when enabled: run when the component's GameObject is active in the hierarchy.
		internal static void WakeComponent(Component component)
		{
			Behaviour behaviour = component as Behaviour;
			if (behaviour == null || component.is_destroyed_)
			{
				component.awoken_ = true;
				return;
			}
			if (!behaviour.awoken_)
			{
				behaviour.awoken_ = true;
				Call(behaviour, ScriptMessages.Get(behaviour.GetType()).Awake);
			}
			if (behaviour.enabled && !behaviour.enable_delivered_ && !behaviour.is_destroyed_ && behaviour.game_object_.activeInHierarchy)
			{
				DeliverEnable(behaviour);
			}
		}

		internal static void DeliverEnable(Behaviour behaviour)
		{
			if (behaviour.enable_delivered_)
			{
				return;
			}
			behaviour.enable_delivered_ = true;
			Call(behaviour, ScriptMessages.Get(behaviour.GetType()).OnEnable);
			if (!behaviour.started_ && !behaviour.start_queued_ && behaviour.enable_delivered_)
			{
				behaviour.start_queued_ = true;
				sPendingStarts.Add(behaviour);
			}
		}

		internal static void DeliverDisable(Behaviour behaviour)
		{
			if (!behaviour.enable_delivered_)
			{
				return;
			}
			behaviour.enable_delivered_ = false;
			Call(behaviour, ScriptMessages.Get(behaviour.GetType()).OnDisable);
		}

		internal static bool IsDeferringWake
		{
			get { return sDeferWakeDepth > 0; }
		}

		// While a scene is being loaded its content is built first and woken afterwards, all at once, as a loaded
		// scene's objects are: during their Awake every object of the scene exists, with its fields filled.
		internal static void BeginDeferredWake()
		{
			sDeferWakeDepth++;
		}

		internal static void EndDeferredWake()
		{
			if (--sDeferWakeDepth > 0)
			{
				return;
			}
			Component[] components = sDeferredComponents.ToArray();
			GameObject[] activations = sDeferredActivations.ToArray();
			sDeferredComponents.Clear();
			sDeferredActivations.Clear();
			foreach (Component component in components)
			{
				if (!component.is_destroyed_ && component.game_object_.activeInHierarchy)
				{
					WakeComponent(component);
				}
			}
			foreach (GameObject game_object in activations)
			{
				ActivateHierarchy(game_object);
			}
		}

		internal static void ActivateHierarchy(GameObject game_object)
		{
			if (!game_object.activeInHierarchy)
			{
				return;
			}
			if (sDeferWakeDepth > 0)
			{
				sDeferredActivations.Add(game_object);
				return;
			}
			foreach (Component component in game_object.components_.ToArray())
			{
				if (!game_object.activeInHierarchy)
				{
					return;
				}
				WakeComponent(component);
			}
			foreach (Transform child in game_object.transform.children_.ToArray())
			{
				if (child.game_object_.activeSelf)
				{
					ActivateHierarchy(child.game_object_);
				}
			}
		}

		internal static void DeactivateHierarchy(GameObject game_object)
		{
			foreach (Component component in game_object.components_.ToArray())
			{
				Behaviour behaviour = component as Behaviour;
				if (behaviour != null && !behaviour.is_destroyed_)
				{
					DeliverDisable(behaviour);
					if (behaviour is MonoBehaviour)
					{
						StopCoroutines((MonoBehaviour)behaviour);
					}
				}
			}
			foreach (Transform child in game_object.transform.children_.ToArray())
			{
				if (child.game_object_.activeSelf)
				{
					DeactivateHierarchy(child.game_object_);
				}
			}
		}

		// Calls a script message; an exception is logged and the frame goes on, as in the engine.
		internal static void Call(Object target, MethodInfo method)
		{
			if (method == null)
			{
				return;
			}
			try
			{
				object result = method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
				IEnumerator routine = result as IEnumerator;
				if (routine != null && target is MonoBehaviour)
				{
					((MonoBehaviour)target).StartCoroutine(routine);
				}
			}
			catch (Exception exception)
			{
				Debug.LogException(exception, target);
			}
		}

		#endregion

		#region lookup

		// Visits live objects of a type: GameObjects and their components (active ones unless asked), then scriptable objects.
		// The visitor returns false to stop.
		internal static void VisitLiveObjects(Type type, bool include_inactive, Func<Object, bool> visitor)
		{
			bool may_be_scene_object = typeof(GameObject) == type || type.IsAssignableFrom(typeof(Component)) || typeof(Component).IsAssignableFrom(type) || type.IsInterface;
			if (may_be_scene_object)
			{
				int count = sGameObjects.Count;
				for (int i = 0; i < count && i < sGameObjects.Count; i++)
				{
					GameObject game_object = sGameObjects[i];
					if (game_object.is_destroyed_ || game_object.is_being_built_)
					{
						continue;
					}
					// Whether the object is active is asked only once something of it is of the type (a walk up its parents).
					bool? active = include_inactive ? true : (bool?)null;
					if (type.IsInstanceOfType(game_object))
					{
						active = active ?? game_object.activeInHierarchy;
						if (active.Value && !visitor(game_object))
						{
							return;
						}
					}
					List<Component> components = game_object.components_;
					for (int c = 0; c < components.Count; c++)
					{
						Component component = components[c];
						if (!component.is_destroyed_ && type.IsInstanceOfType(component))
						{
							active = active ?? game_object.activeInHierarchy;
							if (!active.Value)
							{
								break;
							}
							if (!visitor(component))
							{
								return;
							}
						}
					}
				}
			}
			if (type.IsAssignableFrom(typeof(ScriptableObject)) || typeof(ScriptableObject).IsAssignableFrom(type) || type.IsInterface)
			{
				foreach (ScriptableObject scriptable_object in sScriptableObjects.ToArray())
				{
					if (!scriptable_object.is_destroyed_ && type.IsInstanceOfType(scriptable_object) && !visitor(scriptable_object))
					{
						return;
					}
				}
			}
		}

		internal static List<GameObject> GetRootGameObjects(int scene_handle)
		{
			List<GameObject> roots = new List<GameObject>();
			foreach (GameObject game_object in sGameObjects)
			{
				if (!game_object.is_destroyed_ && !game_object.is_being_built_ && game_object.transform.parent_ == null && game_object.scene_handle_ == scene_handle)
				{
					roots.Add(game_object);
				}
			}
			return roots;
		}

		#endregion

		#region messages

		private static readonly Dictionary<(Type, string), MethodInfo[]> sMessageReceivers = new Dictionary<(Type, string), MethodInfo[]>();

		// SendMessage: calls the named method (any access level, no parameter or one) on every MonoBehaviour of the object.
		internal static void SendMessage(GameObject game_object, string method_name, object value, bool has_value, SendMessageOptions options)
		{
			bool received = false;
			if (game_object.activeInHierarchy)
			{
				foreach (Component component in game_object.components_.ToArray())
				{
					if (!(component is MonoBehaviour) || component.is_destroyed_)
					{
						continue;
					}
					MethodInfo method = FindReceiver(component.GetType(), method_name, value);
					if (method == null)
					{
						continue;
					}
					received = true;
					object[] arguments = method.GetParameters().Length == 0 ? null : new object[] { value };
					try
					{
						object result = method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, arguments, null);
						if (result is IEnumerator routine)
						{
							((MonoBehaviour)component).StartCoroutine(routine);
						}
					}
					catch (Exception exception)
					{
						Debug.LogException(exception, component);
					}
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + method_name + " has no receiver!", game_object);
			}
		}

		private static MethodInfo FindReceiver(Type type, string method_name, object value)
		{
			MethodInfo[] candidates;
			if (!sMessageReceivers.TryGetValue((type, method_name), out candidates))
			{
				List<MethodInfo> found = new List<MethodInfo>();
				for (Type level = type; level != null && level != typeof(MonoBehaviour); level = level.BaseType)
				{
					foreach (MethodInfo method in level.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (method.Name == method_name && !method.IsGenericMethodDefinition && method.GetParameters().Length <= 1)
						{
							found.Add(method);
						}
					}
				}
				candidates = found.ToArray();
				sMessageReceivers[(type, method_name)] = candidates;
			}
			foreach (MethodInfo method in candidates)
			{
				ParameterInfo[] parameters = method.GetParameters();
				if (parameters.Length == 1 && (value == null ? !parameters[0].ParameterType.IsValueType : parameters[0].ParameterType.IsInstanceOfType(value)))
				{
					return method;
				}
			}
			foreach (MethodInfo method in candidates)
			{
				if (method.GetParameters().Length == 0)
				{
					return method;
				}
			}
			return null;
		}

		#endregion

		#region destruction

		internal static void ScheduleDestroy(Object target, float delay)
		{
			sDestroyQueue.Add(new PendingDestroy { target = target, due = Time.time_ + Math.Max(0f, delay) });
		}

		private static void ProcessDestroyQueue()
		{
			bool destroyed_any = true;
			while (destroyed_any)
			{
				destroyed_any = false;
				PendingDestroy[] pending = sDestroyQueue.ToArray();
				sDestroyQueue.Clear();
				foreach (PendingDestroy entry in pending)
				{
					if (entry.due <= Time.time_)
					{
						DestroyNow(entry.target);
						destroyed_any = true;
					}
					else
					{
						sDestroyQueue.Add(entry);
					}
				}
			}
		}

		internal static void DestroyNow(Object target)
		{
			if (target.is_destroyed_)
			{
				return;
			}
			if (target is GameObject)
			{
				DestroyGameObject((GameObject)target);
			}
			else if (target is Transform)
			{
				Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.", target);
			}
			else if (target is Component)
			{
				DestroyComponent((Component)target);
			}
			else if (target is ScriptableObject)
			{
				ScriptMessages messages = ScriptMessages.Get(target.GetType());
				Call(target, messages.OnDisable);
				Call(target, messages.OnDestroy);
				target.OnObjectDestroyed();
			}
			else
			{
				target.OnObjectDestroyed();
			}
		}

		// OnDisable over the whole hierarchy, then OnDestroy, then the objects are gone: children go with their parent.
		private static void DestroyGameObject(GameObject game_object)
		{
			if (game_object.is_being_destroyed_)
			{
				return;
			}
			game_object.is_being_destroyed_ = true;
			// A renderer seen by a camera stops being seen as it goes: its scripts get OnBecameInvisible.
			foreach (Renderer renderer in game_object.GetComponentsInChildren<Renderer>(true))
			{
				if (renderer.isVisible)
				{
					renderer.isVisible = false;
					Camera.SendRenderMessage(renderer.gameObject, "OnBecameInvisible", new object[0], false);
				}
			}
			if (game_object.activeInHierarchy)
			{
				DeactivateHierarchy(game_object);
			}
			SendDestroyMessages(game_object);
			game_object.transform.DetachRaw();
			MarkDestroyed(game_object);
		}

		private static void SendDestroyMessages(GameObject game_object)
		{
			foreach (Component component in game_object.components_.ToArray())
			{
				if (component is Behaviour && component.awoken_ && !component.is_destroyed_)
				{
					Call(component, ScriptMessages.Get(component.GetType()).OnDestroy);
				}
			}
			foreach (Transform child in game_object.transform.children_.ToArray())
			{
				SendDestroyMessages(child.game_object_);
			}
		}

		private static void MarkDestroyed(GameObject game_object)
		{
			foreach (Transform child in game_object.transform.children_.ToArray())
			{
				MarkDestroyed(child.game_object_);
			}
			foreach (Component component in game_object.components_)
			{
				ForgetComponent(component);
			}
			game_object.OnObjectDestroyed();
		}

		private static void DestroyComponent(Component component)
		{
			Behaviour behaviour = component as Behaviour;
			if (behaviour != null)
			{
				DeliverDisable(behaviour);
				if (behaviour.awoken_)
				{
					Call(behaviour, ScriptMessages.Get(behaviour.GetType()).OnDestroy);
				}
			}
			if (component.game_object_ != null)
			{
				component.game_object_.components_.Remove(component);
			}
			ForgetComponent(component);
		}

		private static void ForgetComponent(Component component)
		{
			MonoBehaviour mono_behaviour = component as MonoBehaviour;
			if (mono_behaviour != null)
			{
				StopCoroutines(mono_behaviour);
				sInvokes.RemoveAll(i => ReferenceEquals(i.owner, mono_behaviour));
			}
			component.OnObjectDestroyed();
		}

		#endregion

		#region coroutines and invoke

		internal static void AddCoroutine(Coroutine coroutine)
		{
			sCoroutines.Add(coroutine);
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			StopCoroutines(owner, null);
		}

		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> filter)
		{
			foreach (Coroutine coroutine in sCoroutines)
			{
				if (ReferenceEquals(coroutine.owner_, owner) && (filter == null || filter(coroutine)))
				{
					coroutine.Stop();
				}
			}
		}

		// A coroutine that yielded another one goes on as soon as that one ends.
		internal static void ResumeWaitersOf(Coroutine finished)
		{
			foreach (Coroutine coroutine in sCoroutines.ToArray())
			{
				if (!coroutine.is_done_ && coroutine.wait_kind_ == Coroutine.WaitKind.OtherCoroutine && ReferenceEquals(coroutine.wait_for_, finished))
				{
					coroutine.Step();
				}
			}
		}

		private static void RunCoroutines(Coroutine.WaitKind stage)
		{
			List<Coroutine> ready = new List<Coroutine>();
			foreach (Coroutine coroutine in sCoroutines)
			{
				if (coroutine.IsReady(stage))
				{
					ready.Add(coroutine);
				}
			}
			foreach (Coroutine coroutine in ready)
			{
				if (!coroutine.is_done_)
				{
					coroutine.Step();
				}
			}
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float delay)
		{
			sInvokes.Add(new PendingInvoke { owner = owner, method = method, due = Time.time_ + delay, frame = Time.frameCount });
		}

		private static void RunInvokes()
		{
			List<PendingInvoke> ready = new List<PendingInvoke>();
			for (int i = 0; i < sInvokes.Count; i++)
			{
				PendingInvoke entry = sInvokes[i];
				if (entry.due <= Time.time_ && entry.frame < Time.frameCount)
				{
					ready.Add(entry);
					sInvokes.RemoveAt(i);
					i--;
				}
			}
			foreach (PendingInvoke entry in ready)
			{
				if (entry.owner.is_destroyed_)
				{
					continue;
				}
				MethodInfo method = null;
				for (Type type = entry.owner.GetType(); type != null && method == null; type = type.BaseType)
				{
					method = type.GetMethod(entry.method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				}
				if (method == null)
				{
					Debug.LogError("Trying to Invoke method: " + entry.owner.GetType().Name + "." + entry.method + " couldn't be called.", entry.owner);
					continue;
				}
				Call(entry.owner, method);
			}
		}

		#endregion
	}

	// The engine's script messages of one type, found by name on any access level, most derived first.
	internal sealed class ScriptMessages
	{
		internal const string UpdateName = "Update";
		internal const string LateUpdateName = "LateUpdate";
		internal const string FixedUpdateName = "FixedUpdate";

		private static readonly Dictionary<Type, ScriptMessages> sCache = new Dictionary<Type, ScriptMessages>();

		public readonly MethodInfo Awake;
		public readonly MethodInfo OnEnable;
		public readonly MethodInfo Start;
		public readonly MethodInfo Update;
		public readonly MethodInfo LateUpdate;
		public readonly MethodInfo FixedUpdate;
		public readonly MethodInfo OnDisable;
		public readonly MethodInfo OnDestroy;
		public readonly MethodInfo OnApplicationQuit;

		private ScriptMessages(Type type)
		{
			Awake = Lookup(type, "Awake");
			OnEnable = Lookup(type, "OnEnable");
			Start = Lookup(type, "Start");
			Update = Lookup(type, UpdateName);
			LateUpdate = Lookup(type, LateUpdateName);
			FixedUpdate = Lookup(type, FixedUpdateName);
			OnDisable = Lookup(type, "OnDisable");
			OnDestroy = Lookup(type, "OnDestroy");
			OnApplicationQuit = Lookup(type, "OnApplicationQuit");
		}

		public MethodInfo Find(string name)
		{
			switch (name)
			{
				case UpdateName:
					return Update;
				case LateUpdateName:
					return LateUpdate;
				default:
					return FixedUpdate;
			}
		}

		public static ScriptMessages Get(Type type)
		{
			ScriptMessages messages;
			if (!sCache.TryGetValue(type, out messages))
			{
				messages = new ScriptMessages(type);
				sCache[type] = messages;
			}
			return messages;
		}

		private static MethodInfo Lookup(Type type, string name)
		{
			for (Type level = type; level != null && level != typeof(Object); level = level.BaseType)
			{
				MethodInfo method = level.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (method != null && !method.IsAbstract)
				{
					return method;
				}
			}
			return null;
		}
	}
}
