/*
 * Screenshot helper: captures the screen into a time-stamped PNG file in a folder of the persistent
 * data path.
 */
using System;
using System.IO;
using UnityEngine;

namespace Valrarel.Utilities
{
	public static class ScreenshotUtility
	{
		#region Methods
		/// <summary>
		/// Captures the screen into folder_name (created when missing) and returns the file's path.
		/// filter_mode is the filter a scaled capture would be sampled with; the engine captures at the
		/// screen's own size, so the capture is never scaled.
		/// </summary>
		public static string CaptureScreenshot(string folder_name, FilterMode filter_mode)
		{
			string folder_path = Path.Combine(Application.persistentDataPath, folder_name);
			Directory.CreateDirectory(folder_path);

			string file_path = Path.Combine(folder_path, "Screenshot_" + DateTime.Now.ToString("yyyyMMdd_HHmmss_fff") + ".png");
			Application.CaptureScreenshot(file_path);

			return file_path;
		}
		#endregion
	}
}
