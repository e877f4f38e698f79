// Marks the black camera shot pushed around cutscenes (CinematicUtility.PushBlackCamera): it keeps the current view and covers it with the dark overlay.
using UnityEngine;

namespace Priterix.CameraManager
{
	[RequireComponent(typeof(CameraHandle))]
	public class BlackCamera : MonoBehaviour
	{
		#region Fields

		[SerializeField]
		private CameraHandle camera_handle_ = null;

		#endregion

		#region Methods

		private void OnEnable()
		{
			if (camera_handle_ == null)
			{
				camera_handle_ = GetComponent<CameraHandle>();
			}

			if (Application.isPlaying && CameraManagerComponent.sSingleton != null)
			{
				camera_handle_.CloneFromManager();
			}
			camera_handle_.SetScreenOverlayToDark();
		}

		#endregion
	}
}
