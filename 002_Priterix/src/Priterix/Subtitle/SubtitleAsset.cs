/*
 * A ScriptableObject that holds one subtitle string, set in the editor and read-only from code.
 */
using UnityEngine;

namespace Priterix.Subtitle
{
    public class SubtitleAsset : ScriptableObject
    {
        [SerializeField]
        string text_;

        public string pText
        {
            get { return text_; }
        }
    }
}
