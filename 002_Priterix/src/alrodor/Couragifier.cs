/*
 * Trigger component whose 2D trigger-enter handler is empty.
 */
using UnityEngine;


namespace alrodor
{
    public class Couragifier : MonoBehaviour
    {

        void OnTriggerEnter2D(Collider2D collider_2d)
        {
        }
    }
}
