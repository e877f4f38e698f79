// Stand-in for the Unity engine's Component and Behaviour: the parts attached to a GameObject.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject game_object_;
		internal bool awoken_;

		public GameObject gameObject
		{
			get { return game_object_; }
		}

		public Transform transform
		{
			get { return game_object_ == null ? null : game_object_.transform; }
		}

		public string tag
		{
			get { return game_object_.tag; }
			set { game_object_.tag = value; }
		}

		internal override string GetObjectName()
		{
			return game_object_ == null ? base.GetObjectName() : game_object_.name;
		}

		internal override void SetObjectName(string value)
		{
			if (game_object_ == null)
			{
				base.SetObjectName(value);
			}
			else
			{
				game_object_.name = value;
			}
		}

		public bool CompareTag(string tag)
		{
			return game_object_.CompareTag(tag);
		}

		public Component GetComponent(Type type)
		{
			return game_object_.GetComponent(type);
		}

		public T GetComponent<T>()
		{
			return game_object_.GetComponent<T>();
		}

		public Component[] GetComponents(Type type)
		{
			return game_object_.GetComponents(type);
		}

		public T[] GetComponents<T>()
		{
			return game_object_.GetComponents<T>();
		}

		public void GetComponents<T>(List<T> results)
		{
			game_object_.GetComponents(results);
		}

		public T GetComponentInChildren<T>()
		{
			return game_object_.GetComponentInChildren<T>(false);
		}

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			return game_object_.GetComponentInChildren<T>(includeInactive);
		}

		public T[] GetComponentsInChildren<T>()
		{
			return game_object_.GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return game_object_.GetComponentsInChildren<T>(includeInactive);
		}

		public void GetComponentsInChildren<T>(List<T> results)
		{
			game_object_.GetComponentsInChildren(false, results);
		}

		public void GetComponentsInChildren<T>(bool includeInactive, List<T> results)
		{
			game_object_.GetComponentsInChildren(includeInactive, results);
		}

		public T GetComponentInParent<T>()
		{
			return game_object_.GetComponentInParent<T>(false);
		}

		public T[] GetComponentsInParent<T>()
		{
			return game_object_.GetComponentsInParent<T>(false);
		}

		public T[] GetComponentsInParent<T>(bool includeInactive)
		{
			return game_object_.GetComponentsInParent<T>(includeInactive);
		}

		public void SendMessage(string methodName)
		{
			game_object_.SendMessage(methodName);
		}

		public void SendMessage(string methodName, object value)
		{
			game_object_.SendMessage(methodName, value);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			game_object_.SendMessage(methodName, value, options);
		}
	}

	public class Behaviour : Component
	{
		private bool enabled_ = true;
		// True between the OnEnable and OnDisable the engine delivered: enabled on an active GameObject.
		internal bool enable_delivered_;
		internal bool started_;
		internal bool start_queued_;

		public bool enabled
		{
			get { return enabled_; }
			set
			{
				if (enabled_ == value)
				{
					return;
				}
				enabled_ = value;
				// Before the component has woken, or once it is destroyed or its GameObject is
				// inactive in the hierarchy, only the flag changes and no OnEnable or OnDisable is
				// sent.
				if (awoken_ && !is_destroyed_ && game_object_ != null && game_object_.activeInHierarchy)
				{
					if (value)
					{
						EngineLoop.DeliverEnable(this);
					}
					else
					{
						EngineLoop.DeliverDisable(this);
					}
				}
			}
		}

		public bool isActiveAndEnabled
		{
			get { return enable_delivered_ && !is_destroyed_; }
		}

		// Instantiate copies the flag without messages; the copy is woken afterwards.
		internal void SetEnabledSilently(bool value)
		{
			enabled_ = value;
		}
	}
}
