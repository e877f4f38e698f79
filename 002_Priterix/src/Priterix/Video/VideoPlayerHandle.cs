/*
 * A stackable handle describing a video to play: the file path and how it is located, play and
 * loop flags, the aspect ratio and a playback time. Push and Pop forward to the video player
 * manager's stack and log an error when no manager exists. Used records the current time, so
 * pIsTimeEdited reports whether pTime has changed since the last use. RaiseOnFinished fires the
 * finished inspector event.
 */
using Valrarel.Events;
using Valrarel.Handle;
using UnityEngine;

namespace Priterix.Video
{
	public class VideoPlayerHandle : ControlHandle
    {
		/// <summary>
		/// Defaults to a path relative to the StreamingAssets folder.
		/// </summary>
		[SerializeField] RenderHeads.Media.AVProVideo.MediaPlayer.FileLocation path_mode_ = RenderHeads.Media.AVProVideo.MediaPlayer.FileLocation.RelativeToStreamingAssetsFolder;
		[SerializeField] string video_path_;
        public RenderHeads.Media.AVProVideo.MediaPlayer.FileLocation pPathMode { get => path_mode_; }
		public string pVideoPath { get => video_path_; }

		[SerializeField] bool is_playing_;
        public bool pIsPlaying { get => is_playing_; }

		[SerializeField] bool is_loop_;
		public bool pIsLoop { get => is_loop_; }

		[SerializeField] float aspect_ratio_;
		public float pAspectRatio { get => aspect_ratio_; }

		[HideInInspector][SerializeField] float time_;
		public float pTime { get => time_; set => time_ = value; }

		float last_time_;
		/// <summary>
		/// For example, after Used at time 3, setting pTime to 7 makes this true until the next
		/// Used.
		/// </summary>
		public bool pIsTimeEdited { get => time_ != last_time_; }

		[ValrarelEvent(typeof(VideoPlayerHandle), "sender")][SerializeField]
		ValrarelEvent on_finished_;

		public override void Activated()
		{

		}

		public override void Deactivated()
		{

		}

		public override void Push()
		{
			DoThisOnHandle((manager, handle) =>
			{
				manager.pHandleStack.PushHandle(handle);
			});
		}

		public override void Pop()
		{
			DoThisOnHandle((manager, handle) =>
			{
				manager.pHandleStack.PopHandle(handle);
			});
		}

        public override void Used()
        {
			last_time_ = time_;
        }

        void DoThisOnHandle(System.Action<VideoPlayerManager, VideoPlayerHandle> action)
		{
			VideoPlayerManager manager = VideoPlayerManager.sSingleton;
			if (manager != null)
				action(manager, this);
			else
				Debug.LogError("No camera manager in scene!", this);
		}

		public void RaiseOnFinished()
		{
			on_finished_.InvokeEvent(this, this);
		}
    }
}
