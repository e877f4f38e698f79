/*
 * Serializable pair of a sprite and a report text, set by the constructor or by Unity
 * serialization and exposed through read-only properties.
 */
using UnityEngine;

namespace Priterix.CameraManager
{
	[System.Serializable]
	public class ReportItemData
	{
		#region Fields

		[SerializeField]
		private Sprite sprite_;

		[SerializeField]
		private string report_text_;

		#endregion

		#region Constructors

		public ReportItemData(Sprite sprite, string report_text)
		{
			sprite_ = sprite;
			report_text_ = report_text;
		}

		#endregion

		#region Properties

		public Sprite pSprite
		{
			get
			{
				return sprite_;
			}
		}

		public string pReportText
		{
			get
			{
				return report_text_;
			}
		}

		#endregion
	}
}
