/*
 * Cutscene event that moves the actor's camera handle to a set 2D position and camera size on
 * Trigger. It saves the previous values so Reverse can put them back. If the actor has no
 * CameraHandle, both methods only log an error.
 */
using UnityEngine;

using CinemaDirector;
using Priterix.CameraManager;

namespace Priterix.ThirdParties.CinemaDirector
{
	[CutsceneItem("Valrarel/Camera", "Set Camera Shot", CutsceneItemGenre.ActorItem)]
	public class SetCameraShotCinemaActorEvent : CinemaActorEvent
	{
		[SerializeField]
		private Vector2 position_;
		
		[SerializeField]
		private float size_;
		
		/// <summary>
		/// The full Vector3 is kept so that Reverse also restores the original z.
		/// </summary>
		private Vector3 backup_position_;
		private float backup_size_;
		
		public SetCameraShotCinemaActorEvent()
		{
		}
		
		public override void Trigger(GameObject Actor)
		{
			var handle = Actor.GetComponent<CameraHandle>();
			if(handle != null)
			{
				backup_position_ = handle.transform.position;
				backup_size_ = handle.pCameraSize;
				
				// A Vector2 widens to a Vector3 with z = 0, so a position_ of (3, 4) puts the
				// handle at (3, 4, 0), whatever its z was.
				handle.transform.position = position_;
				handle.pCameraSize = size_;
			}
			else
			{
				Debug.LogError("No camera handle on actor!");
			}
		}

		public override void Reverse(GameObject Actor)
		{
			var handle = Actor.GetComponent<CameraHandle>();
			if(handle != null)
			{
				handle.transform.position = backup_position_;
				handle.pCameraSize = backup_size_;
			}
			else
			{
				Debug.LogError("No camera handle on actor!");
			}
		}
	}
}
