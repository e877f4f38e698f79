/*
 * Holds an expected file extension and a dialog title (default "Open File") for a path field; it
 * only stores them.
 */
using UnityEngine;

namespace Valrarel
{
	public class OpenFilePathFieldAttribute : PropertyAttribute
	{
		public string pWindowTitle { get; private set; }
		public string pExtension { get; private set; }

		public OpenFilePathFieldAttribute (string extension, string window_title = "Open File")
		{
			pExtension = extension;
			pWindowTitle = window_title;
		}
	}
}
