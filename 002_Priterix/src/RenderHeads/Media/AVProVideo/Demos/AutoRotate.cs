/*
 * Spins its transform using random per-axis rates between -32 and 32, each scaled by
 * Time.deltaTime2 every frame. New rates are picked after a random 5 to 10 units of the same
 * timer.
 */
using UnityEngine;

namespace RenderHeads.Media.AVProVideo.Demos {
    [RequireComponent(typeof(Transform))]
    public class AutoRotate : MonoBehaviour {
        private float x;
        private float y;
        private float z;

        private float _timer;

        private void Awake() {
            Randomise();
        }

        // Update is called once per frame
        private void Update() {
            transform.Rotate(x * Time.deltaTime2, y * Time.deltaTime2, z * Time.deltaTime2);
            // The countdown uses the same step as the rotation. Reaching zero re-randomises the
            // rates and resets the timer.
            _timer -= Time.deltaTime2;
            if(_timer <= 0f) {
                Randomise();
            }
        }

        private void Randomise() {
            float r = 32f;
            x = Random.Range(-r, r);
            y = Random.Range(-r, r);
            z = Random.Range(-r, r);
            _timer = Random.Range(5f, 10f);
        }
    }
}
