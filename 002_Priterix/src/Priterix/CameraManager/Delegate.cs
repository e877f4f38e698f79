/*
 * Callback signatures for a finished camera transition and a camera handle event.
 */
namespace Priterix.CameraManager {
	public delegate void TransitionCameraFinishedDelegate( TransitionCamera transition );
	public delegate void CameraHandleEventDelegate( CameraHandle camera_handle );
}
