/*
 * Mirrors a sprite by forcing its local Y rotation to -180 or 0 every frame, in the editor as well
 * as in play mode, while keeping X and Z. Any other Y rotation set elsewhere is overwritten.
 */
using UnityEngine;
using Priterix;

namespace Priterix {
    [ExecuteInEditMode]
    public class SpriteRendererMirror : MonoBehaviour {
        [SerializeField] private bool is_mirror_;

        public bool pIsMirror {
            get {
                return is_mirror_;
            }
            set {
                is_mirror_ = value;
            }
        }

        void Update() {
            // get the current rotation into a variable
            var rot = transform.localEulerAngles;

            // change the rotation
            transform.localRotation = Quaternion.Euler(rot.x, is_mirror_ ? -180 : 0, rot.z);
        }
    }
}
