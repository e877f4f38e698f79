// Stand-in for the Unity engine's Instantiate: copies a hierarchy and its components' serialized fields, remapping inner references.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	internal static class ObjectCloner
	{
		private const int MaxDepth = 10;
		private const BindingFlags InstanceFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		private static readonly Assembly sEngineAssembly = typeof(Object).Assembly;
		private static readonly Dictionary<(Type, bool), FieldInfo[]> sFieldCache = new Dictionary<(Type, bool), FieldInfo[]>();
		private static readonly Dictionary<Type, bool> sPlainValueCache = new Dictionary<Type, bool>();

		private sealed class CloneContext
		{
			public readonly Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			public readonly List<KeyValuePair<Component, Component>> components = new List<KeyValuePair<Component, Component>>();
			public readonly List<GameObject> game_objects = new List<GameObject>();
		}

		internal static Object Clone(Object original, Transform parent, bool world_space, Vector3? position, Quaternion? rotation)
		{
			if ((object)original == null || original.is_destroyed_)
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			if ((object)parent != null && parent.is_destroyed_)
			{
				parent = null;
			}
			GameObject source_object = original as GameObject;
			Component source_component = original as Component;
			if ((object)source_component != null)
			{
				source_object = source_component.game_object_;
			}
			if ((object)source_object != null)
			{
				CloneContext context = new CloneContext();
				GameObject copy = CloneGameObject(source_object, parent, world_space, position, rotation, context);
				return (object)source_component == null ? copy : context.map[source_component];
			}
			ScriptableObject source_asset = original as ScriptableObject;
			if ((object)source_asset != null)
			{
				ScriptableObject copy = ScriptableObject.CreateWithoutMessages(source_asset.GetType());
				CopyObjectFields(source_asset, copy, new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance));
				copy.name = source_asset.name + "(Clone)";
				ScriptableObject.SendCreationMessages(copy);
				return copy;
			}
			Object engine_copy = original.CloneEngineObject();
			CopyFields(original, engine_copy, original.GetType(), true, new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance), 0);
			engine_copy.name = original.name + "(Clone)";
			return engine_copy;
		}

		private static GameObject CloneGameObject(GameObject source, Transform parent, bool world_space, Vector3? position, Quaternion? rotation, CloneContext context)
		{
			GameObject copy = BuildShell(source, null, context);
			foreach (KeyValuePair<Component, Component> pair in context.components)
			{
				if (pair.Key is ISerializationCallbackReceiver)
				{
					try
					{
						((ISerializationCallbackReceiver)pair.Key).OnBeforeSerialize();
					}
					catch (Exception exception)
					{
						Debug.LogException(exception, pair.Key);
					}
				}
				CopyObjectFields(pair.Key, pair.Value, context.map);
				if (pair.Value is ISerializationCallbackReceiver)
				{
					try
					{
						((ISerializationCallbackReceiver)pair.Value).OnAfterDeserialize();
					}
					catch (Exception exception)
					{
						Debug.LogException(exception, pair.Value);
					}
				}
			}
			copy.name = source.name + "(Clone)";

			Transform copy_transform = copy.transform;
			Transform source_transform = source.transform;
			copy.scene_handle_ = (object)parent != null ? parent.gameObject.scene.handle : SceneManager.ActiveHandle;
			if ((object)parent != null)
			{
				copy_transform.AttachRaw(parent);
			}
			if (position.HasValue)
			{
				copy_transform.position = position.Value;
				copy_transform.rotation = rotation.Value;
			}
			else if ((object)parent == null || world_space)
			{
				copy_transform.position = source_transform.position;
				copy_transform.rotation = source_transform.rotation;
			}

			foreach (GameObject built in context.game_objects)
			{
				built.is_being_built_ = false;
			}
			if (copy.activeInHierarchy)
			{
				EngineLoop.ActivateHierarchy(copy);
			}
			return copy;
		}

		// Creates the copy's GameObjects and components, with no messages and no fields yet.
		private static GameObject BuildShell(GameObject source, Transform parent, CloneContext context)
		{
			Transform source_transform = source.transform;
			GameObject copy = new GameObject(source.name, source_transform.GetType(), true);
			context.game_objects.Add(copy);
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.hideFlags = source.hideFlags;
			if (!source.activeSelf)
			{
				copy.SetActive(false);
			}
			Transform copy_transform = copy.transform;
			copy_transform.CopyLocalValues(source_transform);
			if (parent != null)
			{
				copy_transform.AttachRaw(parent);
			}
			context.map[source] = copy;
			context.map[source_transform] = copy_transform;
			if (source_transform.GetType() != typeof(Transform))
			{
				context.components.Add(new KeyValuePair<Component, Component>(source_transform, copy_transform));
			}
			foreach (Component component in source.components_)
			{
				if (component is Transform || component.is_destroyed_)
				{
					continue;
				}
				Component component_copy = (Component)Activator.CreateInstance(component.GetType(), true);
				EngineLoop.AttachComponent(copy, component_copy);
				if (component is Behaviour)
				{
					((Behaviour)component_copy).SetEnabledSilently(((Behaviour)component).enabled);
				}
				context.map[component] = component_copy;
				context.components.Add(new KeyValuePair<Component, Component>(component, component_copy));
			}
			foreach (Transform child in source_transform.children_)
			{
				BuildShell(child.game_object_, copy_transform, context);
			}
			return copy;
		}

		internal static void CopyObjectFields(Object source, Object copy, Dictionary<Object, Object> map)
		{
			CopyFields(source, copy, source.GetType(), false, map, 0);
		}

		// A new script object gets what the engine's serializer gives it: no serialized string, array, list or plain class is null.
		internal static void FillSerializedDefaults(Object target)
		{
			FillSerializedDefaults(target, 0);
		}

		// Plain serializable classes made here get their own serialized fields filled the same way.
		private static void FillSerializedDefaults(object target, int depth)
		{
			foreach (FieldInfo field in GetCopiedFields(target.GetType(), false))
			{
				if (field.DeclaringType.Assembly != sEngineAssembly && field.GetValue(target) == null)
				{
					object value = DefaultSerializedValue(field.FieldType, depth);
					field.SetValue(target, value);
					if (value != null && !(value is string) && !(value is System.Collections.IList) && depth < MaxDepth)
					{
						FillSerializedDefaults(value, depth + 1);
					}
				}
			}
		}

		// Engine types keep all their state; script types keep their serialized fields (public or [SerializeField],
		// not static, readonly or [NonSerialized]), through every base class.
		private static void CopyFields(object source, object copy, Type type, bool engine_mode, Dictionary<Object, Object> map, int depth)
		{
			foreach (FieldInfo field in GetCopiedFields(type, engine_mode))
			{
				bool engine_field = engine_mode || field.DeclaringType.Assembly == sEngineAssembly;
				object value = field.GetValue(source);
				field.SetValue(copy, CopyValue(value, field.FieldType, engine_field, map, depth));
			}
		}

		private static FieldInfo[] GetCopiedFields(Type type, bool engine_mode)
		{
			FieldInfo[] fields;
			lock (sFieldCache)
			{
				if (sFieldCache.TryGetValue((type, engine_mode), out fields))
				{
					return fields;
				}
			}
			List<FieldInfo> found = new List<FieldInfo>();
			for (Type level = type; level != null && level != typeof(object); level = level.BaseType)
			{
				if (IsCoreType(level))
				{
					continue;
				}
				bool engine_level = engine_mode || level.Assembly == sEngineAssembly;
				foreach (FieldInfo field in level.GetFields(InstanceFields))
				{
					if (field.IsLiteral)
					{
						continue;
					}
					if (engine_level)
					{
						found.Add(field);
					}
					else if ((field.IsPublic || field.IsDefined(typeof(SerializeField), false)) && !field.IsInitOnly && !field.IsNotSerialized && IsSerializableType(field.FieldType, true))
					{
						found.Add(field);
					}
				}
			}
			fields = found.ToArray();
			lock (sFieldCache)
			{
				sFieldCache[(type, engine_mode)] = fields;
			}
			return fields;
		}

		// The object model's own bookkeeping is never copied: the copy gets its own.
		private static bool IsCoreType(Type type)
		{
			return type == typeof(Object) || type == typeof(Component) || type == typeof(Behaviour) || type == typeof(MonoBehaviour)
				|| type == typeof(Transform) || type == typeof(GameObject) || type == typeof(ScriptableObject);
		}

		private static bool IsSerializableType(Type type, bool allow_collection)
		{
			if (type.IsPrimitive || type.IsEnum || type == typeof(string))
			{
				return true;
			}
			if (typeof(Object).IsAssignableFrom(type))
			{
				return true;
			}
			if (type.IsArray)
			{
				return allow_collection && type.GetArrayRank() == 1 && IsSerializableType(type.GetElementType(), false);
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				return allow_collection && IsSerializableType(type.GetGenericArguments()[0], false);
			}
			if (type.IsInterface || typeof(Delegate).IsAssignableFrom(type) || type.IsPointer || type.IsByRef)
			{
				return false;
			}
			if (type.Assembly == sEngineAssembly)
			{
				return true;
			}
			if (type.FullName == null || type.FullName.StartsWith("System.", StringComparison.Ordinal) || type.IsAbstract)
			{
				return false;
			}
			return type.IsDefined(typeof(SerializableAttribute), false);
		}

		private static object CopyValue(object value, Type declared_type, bool engine_mode, Dictionary<Object, Object> map, int depth)
		{
			if (value == null)
			{
				return engine_mode ? null : DefaultSerializedValue(declared_type, depth);
			}
			Object unity_object = value as Object;
			if ((object)unity_object != null)
			{
				Object mapped;
				return map.TryGetValue(unity_object, out mapped) ? mapped : unity_object;
			}
			Type type = value.GetType();
			if (type.IsPrimitive || type.IsEnum || value is string || value is decimal)
			{
				return value;
			}
			if (value is Delegate)
			{
				return RemapDelegate((Delegate)value, map);
			}
			if (value is Array)
			{
				Array array = (Array)value;
				if (array.Rank != 1)
				{
					return array.Clone();
				}
				Type element_type = type.GetElementType();
				Array array_copy = Array.CreateInstance(element_type, array.Length);
				for (int i = 0; i < array.Length; i++)
				{
					array_copy.SetValue(CopyValue(array.GetValue(i), element_type, engine_mode, map, depth + 1), i);
				}
				return array_copy;
			}
			if (type.IsGenericType)
			{
				Type definition = type.GetGenericTypeDefinition();
				Type[] arguments = type.GetGenericArguments();
				if (definition == typeof(List<>))
				{
					IList list = (IList)value;
					IList list_copy = (IList)Activator.CreateInstance(type, list.Count);
					foreach (object item in list)
					{
						list_copy.Add(CopyValue(item, arguments[0], engine_mode, map, depth + 1));
					}
					return list_copy;
				}
				if (engine_mode && definition == typeof(Dictionary<,>))
				{
					IDictionary dictionary = (IDictionary)value;
					IDictionary dictionary_copy = (IDictionary)Activator.CreateInstance(type);
					foreach (DictionaryEntry entry in dictionary)
					{
						dictionary_copy[CopyValue(entry.Key, arguments[0], true, map, depth + 1)] = CopyValue(entry.Value, arguments[1], true, map, depth + 1);
					}
					return dictionary_copy;
				}
			}
			if (type.IsValueType)
			{
				// Plain structs are copied whole, private fields without [SerializeField]
				// included. The engine's serializer leaves those fields at their defaults in the
				// copy.
				if (IsPlainValue(type))
				{
					return value;
				}
				object struct_copy = Activator.CreateInstance(type);
				CopyFields(value, struct_copy, type, engine_mode || type.Assembly == sEngineAssembly, map, depth + 1);
				return struct_copy;
			}
			if (type.Assembly == sEngineAssembly)
			{
				if (depth > MaxDepth * 4)
				{
					return value;
				}
				object engine_copy = RuntimeHelpers.GetUninitializedObject(type);
				CopyFields(value, engine_copy, type, true, map, depth + 1);
				return engine_copy;
			}
			// The copy is made from the value's own runtime type, with that type's fields. Without
			// [SerializeReference], the engine's serializer works from the field's declared type,
			// so a derived instance in a base-typed field comes back as the base type, holding
			// only the base fields.
			if (!engine_mode && IsSerializableType(type, false) && depth < MaxDepth)
			{
				object class_copy = CreateSerializedInstance(type);
				CopyFields(value, class_copy, type, false, map, depth + 1);
				return class_copy;
			}
			return engine_mode ? value : (depth < MaxDepth ? value : null);
		}

		// After the engine deserializes, serialized strings, arrays, lists and plain classes are never null.
		private static object DefaultSerializedValue(Type declared_type, int depth)
		{
			if (declared_type == typeof(string))
			{
				return string.Empty;
			}
			if (declared_type.IsArray && declared_type.GetArrayRank() == 1)
			{
				return Array.CreateInstance(declared_type.GetElementType(), 0);
			}
			if (declared_type.IsGenericType && declared_type.GetGenericTypeDefinition() == typeof(List<>))
			{
				return Activator.CreateInstance(declared_type);
			}
			if (depth < MaxDepth && declared_type.IsClass && !typeof(Object).IsAssignableFrom(declared_type) && declared_type.Assembly != sEngineAssembly
				&& !declared_type.IsAbstract && IsSerializableType(declared_type, false))
			{
				return CreateSerializedInstance(declared_type);
			}
			return null;
		}

		private static object CreateSerializedInstance(Type type)
		{
			if (type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
			{
				return Activator.CreateInstance(type, true);
			}
			return RuntimeHelpers.GetUninitializedObject(type);
		}

		private static Delegate RemapDelegate(Delegate value, Dictionary<Object, Object> map)
		{
			Delegate[] calls = value.GetInvocationList();
			Delegate result = null;
			foreach (Delegate call in calls)
			{
				Delegate remapped = call;
				Object target = call.Target as Object;
				Object mapped;
				if ((object)target != null && map.TryGetValue(target, out mapped))
				{
					remapped = Delegate.CreateDelegate(call.GetType(), mapped, call.Method);
				}
				result = Delegate.Combine(result, remapped);
			}
			return result;
		}

		// Structs made only of numbers, enums and such structs copy as they are.
		private static bool IsPlainValue(Type type)
		{
			bool plain;
			lock (sPlainValueCache)
			{
				if (sPlainValueCache.TryGetValue(type, out plain))
				{
					return plain;
				}
			}
			plain = true;
			foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				Type field_type = field.FieldType;
				if (!(field_type.IsPrimitive || field_type.IsEnum || (field_type.IsValueType && field_type != type && IsPlainValue(field_type))))
				{
					plain = false;
					break;
				}
			}
			lock (sPlainValueCache)
			{
				sPlainValueCache[type] = plain;
			}
			return plain;
		}
	}
}
