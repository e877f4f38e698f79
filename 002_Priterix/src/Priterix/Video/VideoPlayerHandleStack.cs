/*
 * A serializable stack of video handles that adds nothing to its base.
 */
using Valrarel.Handle;
using UnityEngine;

namespace Priterix.Video
{
	[System.Serializable]
	public class VideoPlayerHandleStack : ControlHandleStack<VideoPlayerHandle>
	{

	}
}
