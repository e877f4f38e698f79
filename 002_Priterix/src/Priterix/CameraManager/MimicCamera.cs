/*
 * Each frame, if its own handle is not the active one and the active handle is active and enabled,
 * copies the stack's active handle into a serialized CameraHandle; MimicManager copies from the
 * manager instead.
 */
using UnityEngine;

namespace Priterix.CameraManager
{
    public class MimicCamera : MonoBehaviour
    {
        [SerializeField]
        private CameraHandle camera_handle_ = null;
        
        private void Update()
        {
            var handle_stack = CameraManagerComponent.sSingleton.pHandleStack;
            if (!handle_stack.IsHandleActive(camera_handle_) && handle_stack.pActiveHandle != null && handle_stack.pActiveHandle.isActiveAndEnabled)//For Editor Mode
            {
                camera_handle_.CloneFromHandle(handle_stack.pActiveHandle);
            }
        }

        public void MimicManager()
        {
            camera_handle_.CloneFromManager();
        }
    }
}
