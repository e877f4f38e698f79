/*
 * Shows subtitle text every frame, taken from whichever handle is active on its stack, or a single
 * space when there is none.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Priterix.Subtitle
{
    public class SubtitleManagerComponent : MonoBehaviour 
    {
        public static SubtitleManagerComponent sSingleton { get; private set; }

        public SubtitleHandleStack pHandleStack
        {
            get { return handle_stack_; }
        }

        [SerializeField]
        SubtitleHandleStack handle_stack_;

        [SerializeField]
        Text text_;

        void Awake()
        {
            sSingleton = this;
        }

        /// <summary>
        /// Empty text is replaced by a single space before it is assigned to the label.
        /// </summary>
        public void SetText(string text)
        {
            if (text == string.Empty)
                text = " ";

            text_.text = text;
        }

        /// <summary>
        /// Reads the active handle every frame, so a change to pText or to the stack shows up on
        /// the next frame without any notification.
        /// </summary>
        void Update()
        {
            if (handle_stack_.pActiveHandle != null)
                SetText(handle_stack_.pActiveHandle.pText);
            else
                SetText(" ");
        }
    }
}
