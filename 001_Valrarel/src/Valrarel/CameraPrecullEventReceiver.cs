/*
 * Forwards the camera's OnPreCull callback to the configured ICameraEventReceiver.
 */
using UnityEngine;

using Valrarel;

namespace Valrarel
{
    public class CameraPrecullEventReceiver : CameraEventReceiverBase
    {
        private void OnPreCull()
        {
            GetEventReceiver().CameraPreCull();
        }
    }
}
