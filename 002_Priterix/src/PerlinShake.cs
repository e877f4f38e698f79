/*
 * Shakes the camera with Perlin noise. PlayShake, or ticking test, restores the origin of any
 * running shake and starts a coroutine that offsets Camera.main in x and y for duration_ seconds,
 * then returns it to where the shake began.
 */
using UnityEngine;
using System.Collections;

public class PerlinShake : MonoBehaviour 
{
    public bool test = false;

    private bool shaking_ = false;
    private Vector3 shakeOriginPos_;

    public void PlayShake()
    {
        if (shaking_)
            Camera.main.transform.position = shakeOriginPos_;
        StopAllCoroutines();
        StartCoroutine("Shake");
    }

    void Update()
    {
        if (test)
        {
            test = false;
            PlayShake();
        }
    }

    public float duration_ = 0.5f;
    public float speed_ = 1.0f;
    public float magnitude_ = 0.1f;

    IEnumerator Shake()
    {
        float elapsed = 0.0f;

        Vector3 originalCamPos = Camera.main.transform.position;
        shakeOriginPos_ = originalCamPos;
        shaking_ = true;

        // One random start per shake; speed_ sets how far along the noise the shake travels during
        // its duration.
        float randomStart = Random.Range(-1000.0f, 1000.0f);

        while (elapsed < duration_)
        {
            elapsed = elapsed + Time.pLevel.pDeltaTime;

            float percentComplete = elapsed / duration_;
            // Damping begins halfway: at 75% complete the damper is 1 - (1.5 - 1) = 0.5, and it
            // reaches 0 at the end.
            float damper = 1.0f - Mathf.Clamp(2.0f * percentComplete - 1.0f, 0.0f, 1.0f);

            // map noise to [-1, 1]
            float alpha = randomStart + speed_ * percentComplete;
            // Sampling along different axes gives separate x and y offsets from the same alpha.
            float x = PerlinNoise.GetNoise(alpha, 0, 0) * 2.0f - 1.0f;
            float y = PerlinNoise.GetNoise(0, alpha, 0) * 2.0f - 1.0f;

            x *= magnitude_ * damper;
            y *= magnitude_ * damper;

            Camera.main.transform.position = new Vector3(originalCamPos.x + x, originalCamPos.y + y, originalCamPos.z);

            yield return null;
        }

        Camera.main.transform.position = originalCamPos;
        shaking_ = false;
    }
}
