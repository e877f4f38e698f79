// Stand-in for the Unity engine's UnityEvent/UnityAction (runtime listeners, and the editor's void persistent listeners) and
// UnityEngine.Assertions.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public delegate void UnityAction<T0>(T0 arg0);

	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);

	// Listeners run in the order they were added; a listener's exception is logged and the others still run.
	[Serializable]
	public abstract class UnityEventBase
	{
		private readonly List<Delegate> listeners_ = new List<Delegate>();

		internal void AddDelegate(Delegate listener)
		{
			if (listener != null)
			{
				listeners_.Add(listener);
			}
		}

		protected void RemoveDelegate(Delegate listener)
		{
			int index = listeners_.LastIndexOf(listener);
			if (index >= 0)
			{
				listeners_.RemoveAt(index);
			}
		}

		public void RemoveAllListeners()
		{
			listeners_.Clear();
		}

		protected void InvokeDelegates(Action<Delegate> call)
		{
			foreach (Delegate listener in listeners_.ToArray())
			{
				try
				{
					call(listener);
				}
				catch (Exception exception)
				{
					Debug.LogException(exception);
				}
			}
		}
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call)
		{
			AddDelegate(call);
		}

		public void RemoveListener(UnityAction call)
		{
			RemoveDelegate(call);
		}

		public void Invoke()
		{
			InvokeDelegates(d => ((UnityAction)d)());
		}
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call)
		{
			AddDelegate(call);
		}

		public void RemoveListener(UnityAction<T0> call)
		{
			RemoveDelegate(call);
		}

		// A void listener (the editor's persistent one) is called without the argument.
		public void Invoke(T0 arg0)
		{
			InvokeDelegates(d => { if (d is UnityAction) { ((UnityAction)d)(); } else { ((UnityAction<T0>)d)(arg0); } });
		}
	}

	[Serializable]
	public class UnityEvent<T0, T1> : UnityEventBase
	{
		public void AddListener(UnityAction<T0, T1> call)
		{
			AddDelegate(call);
		}

		public void RemoveListener(UnityAction<T0, T1> call)
		{
			RemoveDelegate(call);
		}

		public void Invoke(T0 arg0, T1 arg1)
		{
			InvokeDelegates(d => ((UnityAction<T0, T1>)d)(arg0, arg1));
		}
	}

	[Serializable]
	public class UnityEvent<T0, T1, T2> : UnityEventBase
	{
		public void AddListener(UnityAction<T0, T1, T2> call)
		{
			AddDelegate(call);
		}

		public void RemoveListener(UnityAction<T0, T1, T2> call)
		{
			RemoveDelegate(call);
		}

		public void Invoke(T0 arg0, T1 arg1, T2 arg2)
		{
			InvokeDelegates(d => ((UnityAction<T0, T1, T2>)d)(arg0, arg1, arg2));
		}
	}
}

namespace UnityEditor.Events
{
	// The editor's way to hook a method of no argument to an event, as the inspector does: copies of the object remap it.
	public static class UnityEventTools
	{
		public static void AddVoidPersistentListener(UnityEngine.Events.UnityEventBase unityEvent, UnityEngine.Events.UnityAction call)
		{
			unityEvent.AddDelegate(call);
		}
	}
}

namespace UnityEngine.Assertions
{
	public class AssertionException : Exception
	{
		public AssertionException(string message, string userMessage) : base(userMessage == null ? message : message + "\n" + userMessage)
		{
		}
	}

	public static class Assert
	{
		public static void IsTrue(bool condition, string message = null)
		{
			if (!condition)
			{
				throw new AssertionException("Value was False", message);
			}
		}

		public static void IsNotNull(object value, string message = null)
		{
			if (value == null || (value is Object && (Object)value == null))
			{
				throw new AssertionException("Value was Null", message);
			}
		}
	}
}
