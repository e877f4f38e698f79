/*
 * Forwards the camera's OnPostRender callback to the configured ICameraEventReceiver.
 */
using UnityEngine;

using Valrarel;

namespace Valrarel
{
    public class CameraPostRenderEventReceiver : CameraEventReceiverBase
    {
        private void OnPostRender()
        {
            GetEventReceiver().CameraPostRender();
        }
    }
}
