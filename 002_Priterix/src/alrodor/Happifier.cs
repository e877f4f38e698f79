/*
 * On any 2D trigger entry, logs a message and raises happiness by 10 on the entering object's
 * EmotionTest. Objects without an EmotionTest are skipped.
 */
using UnityEngine;

using Priterix.Family;

namespace alrodor
{
    public class Happifier : MonoBehaviour
    {
        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        void OnTriggerEnter2D(Collider2D collider_2d)
        {

            Debug.Log("Adding +10 to your health!");
            EmotionTest ps = collider_2d.gameObject.GetComponent<EmotionTest>();
            if (ps != null)
                ps.ChangeHappiness(10);
        }
    }
}
