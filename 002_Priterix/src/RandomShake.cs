/*
 * Shakes the main camera with random jitter for duration seconds, then restores the position it
 * had when the shake began. PlayShake stops any running shake first, so only one runs at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RandomShake : MonoBehaviour {
    public bool test;
    public float duration = 0.5f;
    public float magnitude = 0.1f;
    private bool shaking;
    private Vector3 shakeOrigin;

    public void PlayShake() {
        StopAllCoroutines ();
        if (shaking) {
            Camera.main.transform.position = shakeOrigin;
            shaking = false;
        }
        StartCoroutine ("Shake");
    }

    void Update() {
        if (test) {
            test = false;
        }
    }

    IEnumerator Shake() {

        float elapsed = 0.0f;

        Vector3 originalCamPos = Camera.main.transform.position;
        shakeOrigin = originalCamPos;
        shaking = true;

        while (elapsed < duration) {

            elapsed += Time.pLevel.pDeltaTime;          

            float percentComplete = elapsed / duration;         
            // Full strength for the first 75% of the shake, then falls linearly to zero: at 87.5%
            // done, 4*0.875-3 = 0.5 gives a damper of 0.5.
            float damper = 1.0f - Mathf.Clamp(4.0f * percentComplete - 3.0f, 0.0f, 1.0f);

            // map value to [-1, 1]
            float x = Random.value * 2.0f - 1.0f;
            float y = Random.value * 2.0f - 1.0f;
            x *= magnitude * damper;
            y *= magnitude * damper;

            Camera.main.transform.position = new Vector3(originalCamPos.x + x, originalCamPos.y + y, originalCamPos.z);

            yield return null;
        }

        Camera.main.transform.position = originalCamPos;
        shaking = false;
    }
}
