// Stand-in for the Unity engine's MonoBehaviour, coroutines and yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		public static void print(object message)
		{
			Debug.Log(message);
		}

		#region coroutines

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return StartCoroutine(routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine(methodName, null, false);
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			return StartCoroutine(methodName, value, true);
		}

		private Coroutine StartCoroutine(string method_name, object value, bool has_value)
		{
			MethodInfo method = null;
			for (Type type = GetType(); type != null && method == null; type = type.BaseType)
			{
				foreach (MethodInfo candidate in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (candidate.Name == method_name && typeof(IEnumerator).IsAssignableFrom(candidate.ReturnType) && candidate.GetParameters().Length == (has_value ? 1 : 0))
					{
						method = candidate;
						break;
					}
				}
			}
			if (method == null)
			{
				Debug.LogError("Coroutine '" + method_name + "' couldn't be started!", this);
				return null;
			}
			IEnumerator routine = (IEnumerator)method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, has_value ? new object[] { value } : null, null);
			return StartCoroutine(routine, method_name);
		}

		private Coroutine StartCoroutine(IEnumerator routine, string method_name)
		{
			if (routine == null)
			{
				throw new NullReferenceException("routine is null");
			}
			if (game_object_ == null || !game_object_.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!", this);
				return null;
			}
			Coroutine coroutine = new Coroutine(this, routine, method_name);
			EngineLoop.AddCoroutine(coroutine);
			coroutine.Step();
			return coroutine;
		}

		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null && ReferenceEquals(routine.owner_, this))
			{
				routine.Stop();
			}
		}

		public void StopCoroutine(IEnumerator routine)
		{
			EngineLoop.StopCoroutines(this, c => c.Runs(routine));
		}

		public void StopCoroutine(string methodName)
		{
			EngineLoop.StopCoroutines(this, c => c.method_name_ == methodName);
		}

		public void StopAllCoroutines()
		{
			EngineLoop.StopCoroutines(this);
		}

		#endregion

		#region invoke

		/// <summary>
		/// Only the one-shot Invoke exists in this stub. The engine's MonoBehaviour also has
		/// InvokeRepeating, CancelInvoke and IsInvoking.
		/// </summary>
		public void Invoke(string methodName, float time)
		{
			EngineLoop.AddInvoke(this, methodName, time);
		}

		#endregion
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds_;

		public WaitForSeconds(float seconds)
		{
			seconds_ = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	// Yielded like a nested routine: it keeps the coroutine waiting while keepWaiting is true.
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }

		public object Current
		{
			get { return null; }
		}

		public bool MoveNext()
		{
			return keepWaiting;
		}

		public virtual void Reset()
		{
		}
	}

	public sealed class WaitUntil : CustomYieldInstruction
	{
		private readonly Func<bool> predicate_;

		public WaitUntil(Func<bool> predicate)
		{
			predicate_ = predicate;
		}

		public override bool keepWaiting
		{
			get { return !predicate_(); }
		}
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal enum WaitKind
		{
			NextFrame,
			Seconds,
			EndOfFrame,
			OtherCoroutine
		}

		internal readonly MonoBehaviour owner_;
		internal readonly string method_name_;
		private readonly Stack<IEnumerator> routines_ = new Stack<IEnumerator>();
		internal bool is_done_;
		internal WaitKind wait_kind_;
		internal int wait_frame_;
		internal float wait_until_;
		internal Coroutine wait_for_;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string method_name)
		{
			owner_ = owner;
			method_name_ = method_name;
			routines_.Push(routine);
		}

		internal bool IsReady(WaitKind stage)
		{
			if (is_done_)
			{
				return false;
			}
			switch (wait_kind_)
			{
				case WaitKind.EndOfFrame:
					return stage == WaitKind.EndOfFrame;
				case WaitKind.OtherCoroutine:
					return stage == WaitKind.NextFrame && (wait_for_ == null || wait_for_.is_done_);
				case WaitKind.Seconds:
					return stage == WaitKind.NextFrame && Time.frameCount > wait_frame_ && Time.time >= wait_until_;
				default:
					return stage == WaitKind.NextFrame && Time.frameCount > wait_frame_;
			}
		}

		// Runs the routine up to its next yield; nested routines run in place, as the engine starts them.
		internal void Step()
		{
			while (!is_done_)
			{
				if (owner_.is_destroyed_)
				{
					is_done_ = true;
					return;
				}
				IEnumerator routine = routines_.Peek();
				bool moved;
				try
				{
					moved = routine.MoveNext();
				}
				catch (Exception exception)
				{
					Debug.LogException(exception, owner_);
					is_done_ = true;
					return;
				}
				if (is_done_)
				{
					return;
				}
				if (!moved)
				{
					routines_.Pop();
					if (routines_.Count == 0)
					{
						is_done_ = true;
						EngineLoop.ResumeWaitersOf(this);
						return;
					}
					continue;
				}
				object yielded = routine.Current;
				wait_frame_ = Time.frameCount;
				wait_for_ = null;
				if (yielded is IEnumerator nested)
				{
					routines_.Push(nested);
					continue;
				}
				if (yielded is WaitForSeconds wait)
				{
					wait_kind_ = WaitKind.Seconds;
					wait_until_ = Time.time + wait.seconds_;
				}
				else if (yielded is WaitForEndOfFrame)
				{
					wait_kind_ = WaitKind.EndOfFrame;
				}
				else if (yielded is Coroutine other)
				{
					wait_kind_ = WaitKind.OtherCoroutine;
					wait_for_ = other;
				}
				else
				{
					wait_kind_ = WaitKind.NextFrame;
				}
				return;
			}
		}

		internal bool Runs(IEnumerator routine)
		{
			return routines_.Count > 0 && routines_.ToArray()[routines_.Count - 1] == routine;
		}

		internal void Stop()
		{
			is_done_ = true;
		}
	}
}
