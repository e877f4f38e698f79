/*
 * A component that holds one subtitle string, set in the Inspector and read-only from code.
 */
using UnityEngine;

namespace Priterix.Subtitle
{
    public class SubtitleComponent : MonoBehaviour 
    {
        [SerializeField]
        string text_;

        public string pText
        {
            get { return text_; }
        }
    }
}
