// Stand-in for the AVPro Video plug-in's MediaPlayer (RenderHeads.Media.AVProVideo): no video is decoded; only the file-location kinds the scripts name.
using UnityEngine;

namespace RenderHeads.Media.AVProVideo
{
	public class MediaPlayer : MonoBehaviour
	{
		public enum FileLocation
		{
			AbsolutePathOrURL,
			RelativeToProjectFolder,
			RelativeToStreamingAssetsFolder,
			RelativeToDataFolder,
			RelativeToPersistentDataFolder,
		}
	}
}
