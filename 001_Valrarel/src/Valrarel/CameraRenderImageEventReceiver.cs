/*
 * Forwards OnRenderImage with its source and destination textures to the configured
 * ICameraEventReceiver.
 */
using UnityEngine;

using Valrarel;

namespace Valrarel
{
    public class CameraRenderImageEventReceiver : CameraEventReceiverBase
    {
        private void OnRenderImage(RenderTexture source, RenderTexture destination)
        {
            GetEventReceiver().CameraRenderImage(source, destination);
        }
    }
}
