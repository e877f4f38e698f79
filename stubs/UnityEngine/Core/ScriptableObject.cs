// Stand-in for the Unity engine's ScriptableObject: data objects created at run time, with Awake and OnEnable on creation.
using System;

namespace UnityEngine
{
	public class ScriptableObject : Object
	{
		public static ScriptableObject CreateInstance(Type type)
		{
			if (type == null || !typeof(ScriptableObject).IsAssignableFrom(type) || type.IsAbstract)
			{
				Debug.LogError("Instance of " + type + " couldn't be created because it is not a ScriptableObject type that can be created.");
				return null;
			}
			ScriptableObject instance = CreateWithoutMessages(type);
			SendCreationMessages(instance);
			return instance;
		}

		public static T CreateInstance<T>() where T : ScriptableObject
		{
			return (T)CreateInstance(typeof(T));
		}

		/// <summary>
		/// Sends neither Awake nor OnEnable; SendCreationMessages sends both, which is why
		/// CreateInstance calls the two in that order.
		/// </summary>
		internal static ScriptableObject CreateWithoutMessages(Type type)
		{
			ScriptableObject instance = (ScriptableObject)Activator.CreateInstance(type, true);
			ObjectCloner.FillSerializedDefaults(instance);
			EngineLoop.RegisterScriptableObject(instance);
			return instance;
		}

		internal static void SendCreationMessages(ScriptableObject instance)
		{
			ScriptMessages messages = ScriptMessages.Get(instance.GetType());
			EngineLoop.Call(instance, messages.Awake);
			EngineLoop.Call(instance, messages.OnEnable);
		}
	}
}
