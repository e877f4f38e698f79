/*
 * Reflection helpers: instance fields (public, protected or private) looked up along the whole class
 * hierarchy, and checks for generic list and dictionary types.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace Valrarel.Utilities
{
    public static class ReflectionUtility
    {
        #region Constants
        private const BindingFlags kDeclaredInstanceFields =
            BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        #endregion

        #region Fields
        /// <summary>
        /// Returns the instance field of the given name declared on the type or on one of its base types (null if none)
        /// </summary>
        public static FieldInfo GetField(Type type, string name)
        {
            return GetFirstField(type, field => field.Name == name);
        }

        /// <summary>
        /// Returns the first instance field matching the predicate, from the type down to its base types (null if none)
        /// </summary>
        public static FieldInfo GetFirstField(Type type, Predicate<FieldInfo> predicate)
        {
            for (Type current_type = type; current_type != null; current_type = current_type.BaseType)
            {
                FieldInfo[] fields = current_type.GetFields(kDeclaredInstanceFields);
                for (int i = 0; i < fields.Length; ++i)
                {
                    if (predicate == null || predicate(fields[i]))
                    {
                        return fields[i];
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns all instance fields matching the predicate, from the type down to its base types
        /// </summary>
        public static List<FieldInfo> GetAllFields(Type type, Predicate<FieldInfo> predicate)
        {
            List<FieldInfo> result = new List<FieldInfo>();
            for (Type current_type = type; current_type != null; current_type = current_type.BaseType)
            {
                FieldInfo[] fields = current_type.GetFields(kDeclaredInstanceFields);
                for (int i = 0; i < fields.Length; ++i)
                {
                    if (predicate == null || predicate(fields[i]))
                    {
                        result.Add(fields[i]);
                    }
                }
            }

            return result;
        }
        #endregion

        #region Types
        /// <summary>
        /// Is the type a generic list (Eg, List&lt;int&gt;)?
        /// </summary>
        public static bool IsList(Type type)
        {
            return type.IsGenericType && typeof(IList).IsAssignableFrom(type);
        }

        /// <summary>
        /// Is the type a generic dictionary (Eg, Dictionary&lt;string, int&gt;)?
        /// </summary>
        public static bool IsDictionary(Type type)
        {
            return type.IsGenericType && typeof(IDictionary).IsAssignableFrom(type);
        }
        #endregion
    }
}
