using System; 
using System.Text;
using UnityEngine;

namespace Valrarel.Utilities
{
    /// <summary>
    /// Path and rich text string helpers
    /// </summary>
    public static class StringUtility
    {

        /// <summary>
        /// Returns the relatve path for the given file name
        /// </summary>
        public static string GetRelativePath(string file_name)
        {
            Uri path1 = new Uri(Application.dataPath);
            Uri path2 = new Uri(file_name);
            Uri diff = path1.MakeRelativeUri(path2);
            return diff.ToString();
        }

        #region StringBuilder colors methods
        public static void AppendWithColor(this StringBuilder string_builder, string text, Color color)
        {
            AppendWithColor(string_builder, text, "#" + ColorUtility.ToHtmlStringRGBA(color));
        }

        /// <summary>
        /// Appends the given text + color
        /// </summary>
        public static void AppendWithColor(this StringBuilder string_builder, string text, string color)
        {
            string_builder.Append("<color=");
            string_builder.Append(color);
            string_builder.Append(">");
            string_builder.Append(text);
            string_builder.Append("</color>");
        }

        /// <summary>
        /// Appends a color rich text start tag 
        /// </summary>
        public static void AppendWithColorStartTag(this StringBuilder string_builder, string text, string color)
        {
            string_builder.Append("<color=");
            string_builder.Append(color);
            string_builder.Append(">");
            string_builder.Append(text);
        }

        /// <summary>
        /// Appends the end rich text tag w/appending data
        /// </summary>
        public static void AppendWithColorEndTag(this StringBuilder string_builder, string text)
        {

            string_builder.Append(text);
            string_builder.Append("</color>");
        }
        #endregion
    }
}
