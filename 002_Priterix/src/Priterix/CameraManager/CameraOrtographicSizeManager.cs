/*
 * Switches the camera on the same GameObject to orthographic projection when it starts, then calls
 * ResizeCamToTargetSize; the target viewport size and pixels per unit are serialized for it.
 */
using UnityEngine;

namespace Priterix.CameraManager
{
    public class CameraOrtographicSizeManager : MonoBehaviour
    {
        [SerializeField]
        private Vector2 target_viewport_size_in_pixels_;
        [SerializeField]
        private float pixels_per_unit_;
        private Camera camera_;
        private int current_screen_width_;
        private int current_creen_height_;
        private Vector2 window_size_;

        // Use this for initialization
        protected void Start()
        {
            // GetComponent needs a Camera on this GameObject.
            camera_ = GetComponent<Camera>();
            camera_.orthographic = true;
            ResizeCamToTargetSize();
        }

        public void ResizeCamToTargetSize()
        {
        }

        // Update is called once per frame
        public void Update()
        {
        }
    }
}
