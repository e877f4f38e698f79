// Stand-in for the Unity engine's GameObject: components, activation, tags, layers and messages.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components_ = new List<Component>();
		private Transform transform_;
		private bool active_self_ = true;
		private string tag_ = "Untagged";
		internal int scene_handle_;
		internal bool is_being_built_;
		internal bool is_being_destroyed_;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			Initialize(name, typeof(Transform), false);
		}

		public GameObject(string name, params Type[] components)
		{
			Type transform_type = typeof(Transform);
			if (components != null)
			{
				foreach (Type type in components)
				{
					if (type != null && typeof(Transform).IsAssignableFrom(type))
					{
						transform_type = type;
					}
				}
			}
			Initialize(name, transform_type, false);
			if (components != null)
			{
				foreach (Type type in components)
				{
					if (type != null && !typeof(Transform).IsAssignableFrom(type))
					{
						AddComponent(type);
					}
				}
			}
		}

		// Used by Instantiate: the copy takes no part in the frame until it is fully built.
		internal GameObject(string name, Type transform_type, bool being_built)
		{
			Initialize(name, transform_type, being_built);
		}

		private void Initialize(string name, Type transform_type, bool being_built)
		{
			this.name = name;
			is_being_built_ = being_built;
			scene_handle_ = SceneManager.ActiveHandle;
			transform_ = (Transform)Activator.CreateInstance(transform_type, true);
			transform_.game_object_ = this;
			components_.Add(transform_);
			EngineLoop.RegisterGameObject(this);
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public Transform transform
		{
			get { return transform_; }
		}

		public Scene scene
		{
			get
			{
				Transform root = transform_;
				while (root.parent_ != null)
				{
					root = root.parent_;
				}
				return new Scene(root.game_object_.scene_handle_);
			}
		}

		#region activation

		public bool activeSelf
		{
			get { return active_self_; }
		}

		public bool activeInHierarchy
		{
			get
			{
				GameObject current = this;
				while ((object)current != null)
				{
					if (!current.active_self_ || current.is_destroyed_ || current.is_being_built_)
					{
						return false;
					}
					Transform parent = current.transform_.parent_;
					current = (object)parent == null ? null : parent.game_object_;
				}
				return true;
			}
		}

		public void SetActive(bool value)
		{
			// On a destroyed object this stub returns silently, whereas Unity throws a
			// MissingReferenceException.
			if (active_self_ == value || is_destroyed_)
			{
				return;
			}
			bool was_active = activeInHierarchy;
			active_self_ = value;
			bool is_active = activeInHierarchy;
			if (was_active != is_active)
			{
				if (is_active)
				{
					EngineLoop.ActivateHierarchy(this);
				}
				else
				{
					EngineLoop.DeactivateHierarchy(this);
				}
			}
		}

		#endregion

		#region tags and layers

		public string tag
		{
			get { return tag_; }
			// Any string is accepted here, and null or empty becomes Untagged, whereas Unity
			// throws when the tag is not defined in the tag manager.
			set { tag_ = string.IsNullOrEmpty(value) ? "Untagged" : value; }
		}

		/// <summary>
		/// Any int is stored here, whereas Unity accepts only layers 0 to 31 and logs an error for
		/// other values.
		/// </summary>
		public int layer { get; set; }

		public bool CompareTag(string tag)
		{
			// This stub only compares the strings, whereas Unity also logs an error when the tag
			// is not defined.
			return tag_ == tag;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] found = FindGameObjectsWithTag(tag);
			return found.Length > 0 ? found[0] : null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			if (tag == null)
			{
				throw new ArgumentNullException("tag");
			}
			// A tag that is not defined gives an empty array in this stub, whereas Unity throws.
			List<GameObject> results = new List<GameObject>();
			EngineLoop.VisitLiveObjects(typeof(GameObject), false, obj =>
			{
				if (((GameObject)obj).tag_ == tag)
				{
					results.Add((GameObject)obj);
				}
				return true;
			});
			return results.ToArray();
		}

		#endregion

		#region components

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			if (componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
			{
				Debug.LogError("AddComponent: '" + componentType + "' is not a component type that can be added.");
				return null;
			}
			if (is_destroyed_)
			{
				return null;
			}
			if (typeof(Transform).IsAssignableFrom(componentType))
			{
				return ReplaceTransform(componentType);
			}
			// There is no DisallowMultipleComponent check here, so a second copy of such a
			// component is added, whereas Unity refuses it and logs an error.
			foreach (RequireComponent require in componentType.GetCustomAttributes(typeof(RequireComponent), true))
			{
				foreach (Type required in new Type[] { require.m_Type0, require.m_Type1, require.m_Type2 })
				{
					if (required != null && !required.IsAbstract && required != componentType && GetComponent(required) == null)
					{
						AddComponent(required);
					}
				}
			}
			Component component = (Component)Activator.CreateInstance(componentType, true);
			ObjectCloner.FillSerializedDefaults(component);
			EngineLoop.AttachComponent(this, component);
			if (activeInHierarchy && !EngineLoop.IsDeferringWake)
			{
				EngineLoop.WakeComponent(component);
			}
			return component;
		}

		// Adding a RectTransform (or another Transform kind) swaps the object's transform, keeping its place in the hierarchy.
		private Component ReplaceTransform(Type transform_type)
		{
			if (transform_type.IsInstanceOfType(transform_))
			{
				return transform_;
			}
			Transform old_transform = transform_;
			Transform new_transform = (Transform)Activator.CreateInstance(transform_type, true);
			new_transform.game_object_ = this;
			new_transform.TakeHierarchyFrom(old_transform);
			components_[components_.IndexOf(old_transform)] = new_transform;
			transform_ = new_transform;
			old_transform.is_destroyed_ = true;
			return new_transform;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component component in components_)
			{
				if (!component.is_destroyed_ && type.IsInstanceOfType(component))
				{
					return component;
				}
			}
			return null;
		}

		public T GetComponent<T>()
		{
			foreach (Component component in components_)
			{
				if (component is T found && !component.is_destroyed_)
				{
					return found;
				}
			}
			return default(T);
		}

		public Component[] GetComponents(Type type)
		{
			List<Component> results = new List<Component>();
			foreach (Component component in components_)
			{
				if (!component.is_destroyed_ && type.IsInstanceOfType(component))
				{
					results.Add(component);
				}
			}
			return results.ToArray();
		}

		public T[] GetComponents<T>()
		{
			List<T> results = new List<T>();
			GetComponents(results);
			return results.ToArray();
		}

		public void GetComponents<T>(List<T> results)
		{
			results.Clear();
			foreach (Component component in components_)
			{
				if (component is T found && !component.is_destroyed_)
				{
					results.Add(found);
				}
			}
		}

		public T GetComponentInChildren<T>()
		{
			return GetComponentInChildren<T>(false);
		}

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			List<T> results = new List<T>();
			CollectInChildren(this, includeInactive, results, true);
			return results.Count > 0 ? results[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> results = new List<T>();
			CollectInChildren(this, includeInactive, results, false);
			return results.ToArray();
		}

		public void GetComponentsInChildren<T>(List<T> results)
		{
			GetComponentsInChildren(false, results);
		}

		public void GetComponentsInChildren<T>(bool includeInactive, List<T> results)
		{
			results.Clear();
			CollectInChildren(this, includeInactive, results, false);
		}

		// Depth first, the object itself first, as the engine searches.
		private static bool CollectInChildren<T>(GameObject game_object, bool include_inactive, List<T> results, bool first_only)
		{
			if (game_object.is_destroyed_ || (!include_inactive && !game_object.activeInHierarchy))
			{
				return false;
			}
			foreach (Component component in game_object.components_)
			{
				if (component is T found && !component.is_destroyed_)
				{
					results.Add(found);
					if (first_only)
					{
						return true;
					}
				}
			}
			foreach (Transform child in game_object.transform_.children_.ToArray())
			{
				if (CollectInChildren(child.game_object_, include_inactive, results, first_only) && first_only)
				{
					return true;
				}
			}
			return false;
		}

		public T GetComponentInParent<T>()
		{
			return GetComponentInParent<T>(false);
		}

		public T GetComponentInParent<T>(bool includeInactive)
		{
			T[] found = GetComponentsInParent<T>(includeInactive);
			return found.Length > 0 ? found[0] : default(T);
		}

		public T[] GetComponentsInParent<T>()
		{
			return GetComponentsInParent<T>(false);
		}

		public T[] GetComponentsInParent<T>(bool includeInactive)
		{
			List<T> results = new List<T>();
			for (Transform current = transform_; current != null; current = current.parent_)
			{
				GameObject game_object = current.game_object_;
				if (!includeInactive && !game_object.activeInHierarchy)
				{
					continue;
				}
				foreach (Component component in game_object.components_)
				{
					if (component is T found && !component.is_destroyed_)
					{
						results.Add(found);
					}
				}
			}
			return results.ToArray();
		}

		#endregion

		#region messages

		public void SendMessage(string methodName)
		{
			EngineLoop.SendMessage(this, methodName, null, false, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value)
		{
			EngineLoop.SendMessage(this, methodName, value, true, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			EngineLoop.SendMessage(this, methodName, value, true, options);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			EngineLoop.SendMessage(this, methodName, null, false, options);
		}

		#endregion
	}
}
