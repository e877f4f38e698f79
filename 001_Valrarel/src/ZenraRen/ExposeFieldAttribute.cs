/*
 * Defines an attribute that carries a list of strings, plus an extension method that reports
 * whether a Type belongs to a fixed set of field types.
 */
using UnityEngine;
using System;
using Valrarel;
namespace ZenraRen
{
    public class ExposeFieldAttribute : Attribute
    {
        /// <summary>
        /// The params array is stored as given, so calling with no arguments stores an empty array.
        /// </summary>
        public ExposeFieldAttribute(params string[] global_field_attributes)
        {
            pGlobalFieldAttributes = global_field_attributes;
        }

        public string[] pGlobalFieldAttributes { get; private set; }
    }

    public static class ExposedFieldUtility
    {
        /// <summary>
        /// Returns true only for the ten listed cases, with every enum counting as one case, so
        /// typeof(double) returns false. For a null type, the equality checks are all false and
        /// execution reaches type.IsEnum, which throws.
        /// </summary>
        public static bool IsExposedFieldDefaultType(this Type type)
        {
            return type == typeof(bool) || type == typeof(int) || type == typeof(float) || type == typeof(string) ||
                type.IsEnum || type == typeof(RangeValue) ||
                type == typeof(Vector2) || type == typeof(Vector3) || type == typeof(Vector4) ||
                type == typeof(EnumInt);
        }
    }
}
