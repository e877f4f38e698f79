/*
 * Plays the video of the active VideoPlayerHandle (the handles push and pop themselves on its
 * stack, e.g. from cutscenes) while RenderOutputManager has it enabled (video output mode). Each
 * frame a playing handle's time runs on with the frame time, and the handle is marked used.
 */
using UnityEngine;
using RenderHeads.Media.AVProVideo;

namespace Priterix.Video
{
	public class VideoPlayerManager : MonoBehaviour
	{
		#region Fields

		[SerializeField]
		private VideoPlayerHandleStack handle_stack_;

		[SerializeField]
		private MediaPlayer media_player_;

		private bool is_enabled_;

		#endregion

		#region Properties

		public static VideoPlayerManager sSingleton { get; private set; }

		public VideoPlayerHandleStack pHandleStack { get { return handle_stack_; } }

		#endregion

		#region Methods

		private void Awake()
		{
			sSingleton = this;
		}

		public void SetEnabled(bool value)
		{
			is_enabled_ = value;
			if (media_player_ != null)
			{
				media_player_.enabled = value;
			}
		}

		private void Update()
		{
			if (!is_enabled_ || handle_stack_ == null)
			{
				return;
			}

			VideoPlayerHandle handle = handle_stack_.pActiveHandle;
			if (handle == null)
			{
				return;
			}

			if (handle.pIsPlaying)
			{
				handle.pTime += Time.deltaTime2;
			}

			handle_stack_.ActiveItemUsed();
		}

		#endregion
	}
}
