/*
 * A control handle that carries subtitle text. Push and Pop send the handle to the scene's
 * subtitle manager's stack, and the manager shows the text of whichever handle is active. The
 * activation callbacks do nothing, because the manager reads pText every frame.
 */
using UnityEngine;

namespace Priterix.Subtitle
{
    public class SubtitleHandle : Valrarel.Handle.ControlHandle
    {
        [SerializeField]
        string text_;

        public string pText
        {
            get { return text_; }
            set { text_ = value; }
        }

        public override void Activated()
        {
        }

        public override void Deactivated()
        {
        }

        public override void Used()
        {
        }

        public override void Push()
        {
            DoThisOnHandle((manager, handle) => manager.pHandleStack.PushHandle(handle));
        }

        public override void Pop()
        {
            DoThisOnHandle((manager, handle) => manager.pHandleStack.PopHandle(handle));
        }

        /// <summary>
        /// Push and Pop both pass through here, so when there is no manager they log an error
        /// rather than throwing.
        /// </summary>
        void DoThisOnHandle(System.Action<SubtitleManagerComponent, SubtitleHandle> action)
        {
            var manager = Subtitle.SubtitleManagerComponent.sSingleton;

            if (manager != null)
                action(manager, this);
            else
                Debug.LogError("No subtitle manager in scene!", this);
        }
    }
}
