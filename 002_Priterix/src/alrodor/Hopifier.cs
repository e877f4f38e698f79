/*
 * On a 2D trigger entry, logs a message, then raises hope by 10 on the entering object's
 * EmotionTest, skipping objects without one.
 */
using UnityEngine;

using Priterix.Family;

namespace alrodor
{
    public class Hopifier : MonoBehaviour
    {

        void OnTriggerEnter2D(Collider2D collider_2d)
        {

            Debug.Log("Adding +10 to your hope!");
            EmotionTest ps = collider_2d.gameObject.GetComponent<EmotionTest>();
            if (ps != null)
                ps.ChangeHope(10);
        }
    }
}
