/*
 * Moves a pooled marker in a straight line toward a secret's location and returns it to the pool
 * once it is close. Initialize sets the target, or releases the marker at once when there is no
 * secret.
 */
using UnityEngine;

using Valrarel.Pool;
using Valrarel.Utilities;

public class SecretFinderComponent : MonoBehaviour
{
	[SerializeField] private float move_speed_;

    Vector3 secret_location_;
    bool no_secret_;


    public void Initialize(Vector3 secret_location, bool no_secret)
    {

        no_secret_ = no_secret;
        if (no_secret_)
        {
            ObjectPool.sSingleton.ReleaseInstance(this.gameObject);
        }
        else
        {
            secret_location_ = secret_location;
        }

    }


    void Update()
    {
        
        if (!no_secret_)
        {
            // The marker moves at move_speed_ units per second of world time and is released once
            // it is within 0.5 units of the target.
            transform.position += (secret_location_ - this.transform.position).normalized * move_speed_ * Time.pWorld.pDeltaTime;

            if ((transform.position - secret_location_).magnitude < 0.5f)
            {
                ObjectPool.sSingleton.ReleaseInstance(this.gameObject);    // remove self
            }
        }

    }





}
