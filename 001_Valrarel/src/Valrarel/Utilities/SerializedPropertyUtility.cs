/*
 * Reads and writes values reached by Unity serialized property paths, using reflection, and finds
 * a component's serialized fields. A path is first turned from Unity's ".Array.data[n]" form into
 * ".[n]" and split on dots. Each segment then moves to the next object, by field or property name
 * or by collection index. Setting a value also copies struct owners back up the chain so the
 * change reaches the root. Field searches count a field as serialized when it is public or carries
 * [SerializeField], and can add a caller predicate; the searching itself is left to
 * ReflectionUtility.
 */
namespace Valrarel.Utilities
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using UnityEngine;
    using UnityEngine.Events;

    public static class SerializedPropertyUtility
    {
        #region SetValue
        /// <summary>
        /// Example: "items.Array.data[2].pos" becomes "items.[2].pos", split into ["items", "[2]",
        /// "pos"]. The loop reads items from the root, then element 2 of that collection, then
        /// writes pos on that element.
        /// </summary>
        public static void SetSerializedPropertyValue(UnityEngine.Object root_object, string property_path, object value)
        {
            // Convert to internal path
            string internal_path = ToInternalPath(property_path);

            // Start navigation
            object owner = root_object;
            string[] paths = internal_path.Split('.');
            // owners[i] is the object segment i was read from. It is kept so that boxed struct
            // copies can be written back into their parents after the assignment.
            object[] owners = new object[paths.Length];

            for (int i = 0; i < paths.Length; i++)
            {
                owners[i] = owner;

                // Get path
                string path = paths[i];

                // Check with index
                if (path.Contains("["))
                {
                    // Takes the text from the first "[" and strips the brackets, so "[2]" gives 2;
                    // any text before the bracket is ignored. Convert.ToInt32 throws if what is
                    // left is not a number.
                    int index = Convert.ToInt32(path.Substring(path.IndexOf("[")).Replace("[", string.Empty).Replace("]", string.Empty));

                    // Last path, set value
                    if (i == paths.Length - 1)
                        SetValue(owner, index, value);
                    // Navigate through to deeper object
                    else
                        owner = GetValue(owner, index);
                }
                // Otherwise only use name
                else
                {
                    // Last path, set value
                    if (i == paths.Length - 1)
                        SetValue(owner, path, value);
                    // Navigate through to deeper object
                    else
                        owner = GetValue(owner, path);
                }
            }

            // Write value-type owners back into their parents
            for (int i = paths.Length - 1; i > 0; i--)
            {
                // The walk back stops at the first null or reference-type owner, because a change
                // to a reference object already shows through its parent. The loop stops before
                // index 0, so the root object is never reassigned. In the example, if the element
                // at [2] is a struct, it is stored back into the list at index 2; the list is a
                // reference type, so the walk ends there.
                if (owners[i] == null || !owners[i].GetType().IsValueType)
                    break;

                string parent_path = paths[i - 1];
                if (parent_path.Contains("["))
                {
                    int parent_index = Convert.ToInt32(parent_path.Substring(parent_path.IndexOf("[")).Replace("[", string.Empty).Replace("]", string.Empty));
                    SetValue(owners[i - 1], parent_index, owners[i]);
                }
                else
                    SetValue(owners[i - 1], parent_path, owners[i]);
            }
        }

        /// <summary>
        /// parent_level leaves off that many trailing segments. For "a.b.c", a parent_level of 1
        /// returns the value of a.b. When a name segment cannot be resolved, the walk yields null
        /// and every later segment also gives null.
        /// </summary>
        public static object GetSerializedPropertyValue(UnityEngine.Object root_object, string property_path, int parent_level=0)
        {
            // Convert to internal path
            string internal_path = ToInternalPath(property_path);

            // Start navigation
            object owner = root_object;
            string[] paths = internal_path.Split('.');

            for (int i = 0; i < paths.Length - parent_level; i++)
            {
                // Get path
                string path = paths[i];

                // Check with index
                if (path.Contains("["))
                {
                    int index = Convert.ToInt32(path.Substring(path.IndexOf("[")).Replace("[", string.Empty).Replace("]", string.Empty));

                    owner = GetValue(owner, index);
                }
                //Otherwise only use name
                else
                {
                    owner = GetValue(owner, path);
                }
            }

            return owner;
        }
        #endregion

        #region Get Serialized Fields
        /// <summary>
        /// Wraps the caller's predicate. A field passes only if it is public or has a
        /// SerializeField attribute declared directly on it, and the predicate is null or returns
        /// true for it.
        /// </summary>
        private static Predicate<FieldInfo> GetSerializedFieldDetectionPredicate(Predicate<FieldInfo> predicate)
        {
            return (FieldInfo field) =>
            {
                bool serializable = false;

                // Test public fields
                if (field.IsPublic)
                {
                    serializable = true;
                }
                // Test SerializeField attribute
                else
                {
                    object[] atts = field.GetCustomAttributes(typeof(SerializeField), false);

                    if (atts.Length > 0)
                        serializable = true;
                }

                if (serializable)
                {
                    // Check with user predicate
                    if (predicate == null || (predicate != null && predicate(field)))
                        return true;
                }

                return false;
            };
        }

        /// <summary>
        /// Look for all serialized fields assignable to the given field type
        /// </summary>
        public static List<FieldInfo> GetAllSerializedFields(UnityEngine.Component component, Type field_type)
        {
            // IsAssignableFrom matches fields whose declared type is field_type or derives from
            // it. For example, asking for Component also matches a field declared as Rigidbody.
            return GetAllSerializedFields(component, field => field_type.IsAssignableFrom(field.FieldType));
        }

        /// <summary>
        /// Look for all serialized fields matching the given predicate
        /// </summary>
        public static List<FieldInfo> GetAllSerializedFields(UnityEngine.Component component, System.Predicate<FieldInfo> predicate)
        {
            // Passes the component's runtime type, so fields added by subclasses are part of the
            // search.
            return ReflectionUtility.GetAllFields(component.GetType(), GetSerializedFieldDetectionPredicate(predicate));
        }

        /// <summary>
        /// Look for a serialized field from its name
        /// </summary>
        public static FieldInfo GetSerializedField(System.Type component_type, string field_name_)
        {
            return GetSerializedField(component_type, field => field.Name == field_name_);
        }

        /// <summary>
        /// Look for a serialized field from its name
        /// </summary>
        public static FieldInfo GetSerializedField(UnityEngine.Component component, string field_name_)
        {
            return GetSerializedField(component, field => field.Name == field_name_);
        }

        /// <summary>
        /// Look for the first serialized field matching the given predicate
        /// </summary>
        public static FieldInfo GetSerializedField(System.Type component_type, System.Predicate<FieldInfo> predicate)
        {
            return ReflectionUtility.GetFirstField(component_type, GetSerializedFieldDetectionPredicate(predicate));
        }


        /// <summary>
        /// Look for the first serialized field matching the given predicate
        /// </summary>
        public static FieldInfo GetSerializedField(UnityEngine.Component component, System.Predicate<FieldInfo> predicate)
        {
            return ReflectionUtility.GetFirstField(component.GetType(), GetSerializedFieldDetectionPredicate(predicate));
        }

        /// <summary>
        ///  Tries to get the first serialized FieldInfo from the actor's Monobehaviours
        ///  having the provided name
        /// </summary>
        public static FieldInfo GetSerializedField(UnityEngine.Transform gameobject_transform, string field_name_, out MonoBehaviour owner_component)
        {
            return GetSerializedField(gameobject_transform, field_info => field_info.Name == field_name_, out owner_component);
        }

        /// <summary>
        ///  Tries to get the first serialized FieldInfo from the actor's Monobehaviours
        ///  matching the provided predicate
        /// </summary>
        public static FieldInfo GetSerializedField(UnityEngine.Transform gameobject_transform, System.Predicate<FieldInfo> predicate, out MonoBehaviour owner_component)
        {
            // Components are checked in the order GetComponents returns them. The first one whose
            // type has a matching serialized field wins and is handed back through
            // owner_component. If none matches, both the result and owner_component are null.
            foreach (MonoBehaviour mono in gameobject_transform.GetComponents<MonoBehaviour>())
            {
                FieldInfo current_field_info = SerializedPropertyUtility.GetSerializedField(mono, predicate);

                if (current_field_info != null)
                {
                    owner_component = mono;
                    return current_field_info;
                }
            }

            owner_component = null;

            return null;
        }

        /// <summary>
        /// Sets a SerializedField value from an actor.
        /// Returns the old value
        /// </summary>
        public static T SetSerializedField<T>(Transform gameobject_transform, string field_name, T new_value)
        {
            MonoBehaviour owner_component;

            // Only the first matching field across the object's MonoBehaviours is changed, even if
            // several components declare a field with this name.
            FieldInfo info = GetSerializedField(gameobject_transform, field_name, out owner_component);
            if (info != null)
            {
                // Get and store old value
                T old_value = (T)info.GetValue(owner_component);

                // Set new value
                info.SetValue(owner_component, new_value);

                // Return old value
                return old_value;
            }
            else
                LogUtility.Log(gameobject_transform.name, "No '" + field_name + "' serialized field found on actor!", LogTypeEnum.Error, gameobject_transform);

            // Reached only when no field was found, after the error has been logged.
            return default(T);
        }
        #endregion

        #region Unity to internal reflection utilities
        private static string ToInternalPath(string unity_path)
        {
            // Only a match that follows a dot is replaced: "a.Array.data[3].b" becomes "a.[3].b".
            return unity_path.Replace(".Array.data[", ".[");
        }

        private static string ToUnityPath(string internal_path)
        {
            // Reverses ToInternalPath: "a.[3].b" becomes "a.Array.data[3].b".
            return internal_path.Replace(".[", ".Array.data[");
        }

        private static System.Text.StringBuilder ToInternalPath(System.Text.StringBuilder unity_path)
        {
            // StringBuilder.Replace edits the builder in place and returns the same instance.
            return unity_path.Replace(".Array.data[", ".[");
        }

        private static System.Text.StringBuilder ToUnityPath(System.Text.StringBuilder internal_path)
        {
            return internal_path.Replace(".[", ".Array.data[");
        }
        #endregion

		#region Set/Get Values Utilities
        private static void SetValue(object source, string name, object value)
        {
            // Fields are looked up before properties, so a field wins when both have the same
            // name.
            System.Type type = source.GetType();

            // Get field (first try field then property)
            FieldInfo field = GetField(type, name);
            if (field == null)
            {
                PropertyInfo prop = GetProperty(type, name);

                prop.SetValue(source, value, null);
            }
            else
                field.SetValue(source, value);
        }

        private static void SetValue(object source, int index, object value)
        {
            // Arrays also implement IList, so this writes elements of both arrays and List<T>.
            System.Collections.IList list = source as System.Collections.IList;
            list[index] = value;
        }

        private static object GetValue(object source, string name)
        {
            // A null source or a missing member gives null, so an unresolved segment makes the
            // rest of a GetSerializedPropertyValue walk return null.
            if (source == null)
                return null;
            var type = source.GetType();

            // Get field (first try field then property)
            FieldInfo field = GetField(type, name);
            if (field == null)
            {
                PropertyInfo prop = GetProperty(type, name);

                if (prop == null)
                    return null;

                return prop.GetValue(source, null);
            }
            else
                return field.GetValue(source);
        }

        /// <summary>
        /// Works on any IEnumerable, not only lists, by stepping the enumerator index + 1 times.
        /// For index 2, MoveNext runs with index at 2, 1 and 0, leaving Current on the third
        /// element. It returns null if the collection is too short, or if the source is not
        /// enumerable, since that exception is caught.
        /// </summary>
        private static object GetValue(object source, int index)
        {
            try
            {
                System.Collections.IEnumerable enumerable = source as System.Collections.IEnumerable;
                System.Collections.IEnumerator enumerator = enumerable.GetEnumerator();
                while (index-- >= 0)
                {
                    if (!enumerator.MoveNext())
                        return null;
                }
                return enumerator.Current;
            }
            catch
            {
                return null;
            }
        }

        private static FieldInfo GetField(Type type, string name)
        {
            FieldInfo info = null;

            // Type.GetField with NonPublic does not return private fields declared in a base
            // class. Walking up BaseType finds them too, and the most derived declaration is found
            // first.
            while (type != null)
            {
                // Try to get field in the given type
                info = type.GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);

                // Found it!
                if (info != null)
                    break;

                type = type.BaseType;
            }

            return info;
        }

        private static PropertyInfo GetProperty(Type type, string name)
        {
            PropertyInfo info = null;

            // Walks up the base types for the same reason as GetField, so private properties of
            // base classes are found as well.
            while (type != null)
            {
                // Try to get property in the given type
                info = type.GetProperty(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);

                // Found it!
                if (info != null)
                    break;

                type = type.BaseType;
            }

            return info;
        }
        #endregion
    }
}
