// Stand-in for the Unity engine's Object: identity, names, destruction, cloning and lookup of live objects.
using System;
using System.Collections.Generic;
using System.Threading;

namespace UnityEngine
{
	[Flags]
	public enum HideFlags
	{
		None = 0,
		HideInHierarchy = 1,
		HideInInspector = 2,
		DontSaveInEditor = 4,
		NotEditable = 8,
		DontSaveInBuild = 16,
		DontUnloadUnusedAsset = 32,
		DontSave = 52,
		HideAndDontSave = 61
	}

	public class Object
	{
		private static int sNextInstanceId;

		private int instance_id_;
		private string name_;
		internal bool is_destroyed_;

		public Object()
		{
			instance_id_ = Interlocked.Increment(ref sNextInstanceId);
		}

		public string name
		{
			get { return GetObjectName(); }
			set { SetObjectName(value); }
		}

		public HideFlags hideFlags { get; set; }

		internal virtual string GetObjectName()
		{
			return name_ ?? string.Empty;
		}

		internal virtual void SetObjectName(string value)
		{
			name_ = value;
		}

		public int GetInstanceID()
		{
			return instance_id_;
		}

		public override int GetHashCode()
		{
			return instance_id_;
		}

		public override bool Equals(object other)
		{
			Object other_object = other as Object;
			if (other_object == null && other != null && !(other is Object))
			{
				return false;
			}
			return CompareObjects(this, other_object);
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		// A destroyed object still exists as a C# reference but compares equal to null, like the engine's.
		private static bool CompareObjects(Object lhs, Object rhs)
		{
			bool lhs_null = (object)lhs == null;
			bool rhs_null = (object)rhs == null;
			if (lhs_null && rhs_null)
			{
				return true;
			}
			if (rhs_null)
			{
				return lhs.is_destroyed_;
			}
			if (lhs_null)
			{
				return rhs.is_destroyed_;
			}
			return ReferenceEquals(lhs, rhs);
		}

		public static bool operator ==(Object x, Object y)
		{
			return CompareObjects(x, y);
		}

		public static bool operator !=(Object x, Object y)
		{
			return !CompareObjects(x, y);
		}

		public static implicit operator bool(Object exists)
		{
			return !CompareObjects(exists, null);
		}

		#region destruction

		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		// The object goes away at the end of the frame (or after t seconds of scaled time).
		public static void Destroy(Object obj, float t)
		{
			if ((object)obj == null || obj.is_destroyed_)
			{
				return;
			}
			EngineLoop.ScheduleDestroy(obj, t);
		}

		public static void DestroyImmediate(Object obj)
		{
			DestroyImmediate(obj, false);
		}

		/// <summary>
		/// The allowDestroyingAssets argument is ignored in this stub. The engine's
		/// DestroyImmediate refuses to destroy an asset unless this argument is true.
		/// </summary>
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
		{
			if ((object)obj == null || obj.is_destroyed_)
			{
				return;
			}
			EngineLoop.DestroyNow(obj);
		}

		// Called once when the object is destroyed; the engine types override it to drop their links.
		internal virtual void OnObjectDestroyed()
		{
			is_destroyed_ = true;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject game_object = target as GameObject;
			if ((object)game_object == null && target is Component)
			{
				game_object = ((Component)target).gameObject;
			}
			if (game_object == null)
			{
				return;
			}
			if (game_object.transform.parent != null)
			{
				Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
				return;
			}
			game_object.scene_handle_ = SceneManagement.SceneManager.DontDestroyOnLoadHandle;
		}

		#endregion

		#region instantiation

		public static Object Instantiate(Object original)
		{
			return ObjectCloner.Clone(original, null, false, null, null);
		}

		public static Object Instantiate(Object original, Transform parent)
		{
			return ObjectCloner.Clone(original, parent, false, null, null);
		}

		public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace)
		{
			return ObjectCloner.Clone(original, parent, instantiateInWorldSpace, null, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return ObjectCloner.Clone(original, null, true, position, rotation);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent)
		{
			return ObjectCloner.Clone(original, parent, true, position, rotation);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)ObjectCloner.Clone(original, null, false, null, null);
		}

		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			return (T)ObjectCloner.Clone(original, parent, false, null, null);
		}

		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
		{
			return (T)ObjectCloner.Clone(original, parent, worldPositionStays, null, null);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)ObjectCloner.Clone(original, null, true, position, rotation);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
		{
			return (T)ObjectCloner.Clone(original, parent, true, position, rotation);
		}

		// Shallow copy for engine objects that are neither GameObjects, components nor scriptable objects.
		internal Object CloneEngineObject()
		{
			Object copy = (Object)MemberwiseClone();
			copy.instance_id_ = Interlocked.Increment(ref sNextInstanceId);
			return copy;
		}

		#endregion

		#region lookup

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T), false);
		}

		public static Object FindObjectOfType(Type type)
		{
			return FindObjectOfType(type, false);
		}

		private static Object FindObjectOfType(Type type, bool includeInactive)
		{
			Object found = null;
			EngineLoop.VisitLiveObjects(type, includeInactive, obj =>
			{
				found = obj;
				return false;
			});
			return found;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> results = new List<T>();
			EngineLoop.VisitLiveObjects(typeof(T), false, obj =>
			{
				results.Add((T)obj);
				return true;
			});
			return results.ToArray();
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> results = new List<Object>();
			EngineLoop.VisitLiveObjects(type, false, obj =>
			{
				results.Add(obj);
				return true;
			});
			return results.ToArray();
		}

		#endregion
	}
}
