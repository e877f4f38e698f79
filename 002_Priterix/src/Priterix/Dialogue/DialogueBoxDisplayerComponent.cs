/*
 * Sits on a character and holds the offset from that character at which DialogueComponent places
 * its dialogue box.
 */
using UnityEngine;

namespace Priterix.Dialogue
{
    public class DialogueBoxDisplayerComponent : MonoBehaviour
    {
        [SerializeField] private Vector2 offset_;

        public Vector2 pOffset
        {
            get
            {
                return offset_;
            }

            set
            {
                offset_ = value;
            }
        }
    }
}
