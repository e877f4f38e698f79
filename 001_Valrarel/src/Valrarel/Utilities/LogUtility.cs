/*
 * Logging helpers: tagged logs through the Unity console by log type, hierarchy names of game objects
 * and components, one-line reports of collections and highlighted formatted messages.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace Valrarel.Utilities
{
    public static class LogUtility
    {
        #region Log
        /// <summary>
        /// Writes "[tag] text" to the console as a log, a warning or an error
        /// </summary>
        public static void Log(string tag, string text, LogTypeEnum log_type = LogTypeEnum.Log, Object context = null)
        {
            string message = "[" + tag + "] " + text;
            switch (log_type)
            {
                case LogTypeEnum.Warning:
                    Debug.LogWarning(message, context);
                    break;
                case LogTypeEnum.Error:
                    Debug.LogError(message, context);
                    break;
                default:
                    Debug.Log(message, context);
                    break;
            }
        }
        #endregion

        #region Names
        /// <summary>
        /// Returns the hierarchy path of the game object (Eg, 'Root/Parent/Child')
        /// </summary>
        public static string GetGameObjectFullName(this GameObject game_object)
        {
            if (game_object == null)
            {
                return "null";
            }

            return GetGameObjectFullName(game_object.transform, 0);
        }

        /// <summary>
        /// Returns the hierarchy path of the transform's game object, holding at most 'depth' names
        /// counted from the object itself up to its parents (zero or less: the whole hierarchy)
        /// </summary>
        public static string GetGameObjectFullName(Transform transform, int depth)
        {
            if (transform == null)
            {
                return "null";
            }

            StringBuilder full_name = new StringBuilder(transform.name);
            int name_count = 1;
            for (Transform parent = transform.parent; parent != null && (depth <= 0 || name_count < depth); parent = parent.parent)
            {
                full_name.Insert(0, '/');
                full_name.Insert(0, parent.name);
                ++name_count;
            }

            return full_name.ToString();
        }

        /// <summary>
        /// Returns the hierarchy path of the component's game object followed by the component type (Eg, 'Root/Child (Door)')
        /// </summary>
        public static string GetComponentFullName(Component component)
        {
            if (component == null)
            {
                return "null";
            }

            return GetGameObjectFullName(component.gameObject) + " (" + component.GetType().Name + ")";
        }
        #endregion

        #region Reports
        /// <summary>
        /// Returns the items as one line (Eg, '[A, B, C]')
        /// </summary>
        public static string GetLogReport<T>(this IEnumerable<T> items)
        {
            if (items == null)
            {
                return "null";
            }

            StringBuilder report = new StringBuilder("[");
            bool is_first = true;
            foreach (T item in items)
            {
                if (!is_first)
                {
                    report.Append(", ");
                }
                report.Append(item == null ? "null" : item.ToString());
                is_first = false;
            }
            report.Append("]");

            return report.ToString();
        }

        /// <summary>
        /// Returns the dictionary entries as 'key=value' pairs, on one line or one entry per line
        /// </summary>
        public static string GetLogReport<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, bool one_entry_per_line)
        {
            if (dictionary == null)
            {
                return "null";
            }

            StringBuilder report = new StringBuilder("{");
            bool is_first = true;
            foreach (KeyValuePair<TKey, TValue> entry in dictionary)
            {
                if (one_entry_per_line)
                {
                    report.Append("\n    ");
                }
                else if (!is_first)
                {
                    report.Append(", ");
                }
                report.Append(entry.Key);
                report.Append("=");
                report.Append(entry.Value == null ? "null" : entry.Value.ToString());
                is_first = false;
            }
            if (one_entry_per_line && !is_first)
            {
                report.Append("\n");
            }
            report.Append("}");

            return report.ToString();
        }
        #endregion

        #region Rich text
        /// <summary>
        /// Formats the text with the parameters (string.Format), each parameter wrapped in the given rich text color
        /// </summary>
        public static string Highlight(string text, string color, params object[] parameters)
        {
            if (parameters == null || parameters.Length == 0)
            {
                return text;
            }

            object[] highlighted_parameters = new object[parameters.Length];
            for (int i = 0; i < parameters.Length; ++i)
            {
                StringBuilder highlighted = new StringBuilder();
                highlighted.AppendWithColor(parameters[i] == null ? "null" : parameters[i].ToString(), color);
                highlighted_parameters[i] = highlighted.ToString();
            }

            return string.Format(text, highlighted_parameters);
        }
        #endregion
    }
}
