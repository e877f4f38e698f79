/*
 * Shakes the camera with sine and cosine waves. PlayShake, or ticking test in the inspector,
 * starts a coroutine that offsets Camera.main in x and y around its starting position for duration
 * seconds and then puts it back. A new shake during a running one first snaps the camera back to
 * the saved origin, so offsets don't stack.
 */
using UnityEngine;
using System.Collections;

public class PeriodicShake : MonoBehaviour {

    public bool test = false;

    private Vector3 shakeOrigin;
    private bool isShaking = false;

    public void PlayShake()
    {
        if (isShaking) Camera.main.transform.position = shakeOrigin;
        StopAllCoroutines();
        StartCoroutine("Shake");
    }

	void Update () 
    {
        if(test)
        {
            test = false;
            PlayShake();
        }
	}

    public float duration = 0.5f;
    public float speed = 3f;
    public float magnitude = 0.1f;

    IEnumerator Shake()
    {
        float elapsed = 0.0f;

        // Random phase offsets start each shake at a different point on the waves.
        float randomStartX = Random.Range(-1000f, 1000f);
        float randomStartY = Random.Range(-1000f, 1000f);

        Vector3 originalCamPos = Camera.main.transform.position;
        shakeOrigin = originalCamPos;
        isShaking = true;

        while (elapsed < duration)
        {
            elapsed += Time.pLevel.pDeltaTime;

            float percentComplete = elapsed / duration;         
            // The damper stays 1 for the first three quarters, then falls linearly to 0: at 80%
            // complete it is 1 - (3.2 - 3) = 0.8.
            float damper = 1.0f - Mathf.Clamp(4.0f * percentComplete - 3.0f, 0.0f, 1.0f);

            // map noise to [-1, 1]
            float x = Mathf.Sin(randomStartX + percentComplete * speed);
            float y = Mathf.Cos(randomStartY + percentComplete * speed);

            x *= magnitude * damper;
            y *= magnitude * damper;

            Camera.main.transform.position = new Vector3(originalCamPos.x + x, originalCamPos.y + y, originalCamPos.z);

            yield return null;
        }

        Camera.main.transform.position = originalCamPos;
        isShaking = false;
    }
}
