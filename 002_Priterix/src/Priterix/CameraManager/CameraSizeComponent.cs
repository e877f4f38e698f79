/*
 * Gets and sets the orthographic size of the serialized camera, which must be assigned before
 * either call.
 */
using UnityEngine;

namespace Priterix.CameraManager
{
    public class CameraSizeComponent : MonoBehaviour
    {
        [SerializeField]
        private Camera camera_;

        public void SetSize(float size)
        {
            camera_.orthographicSize = size;
        }

        public float GetSize()
        {
            return camera_.orthographicSize;
        }
    }
}
