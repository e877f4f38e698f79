/*
 * Front end of one dialogue box. It turns requests from DialogueComponent into numbered events for
 * the box's state machine, drives the animator's opened flag and renders the partly revealed text.
 * OpeningFinished and ClosingFinished both push notification 0 to that machine.
 */
using ZenraRen;
using UnityEngine;
using UnityEngine.UI;

namespace Priterix.Dialogue
{
    public class DialogueBoxComponent : MonoBehaviour
    {
        [SerializeField]
        private Text text_;

        private HFSMComponent hfsm_;
        private Animator animator_;

        public static int sIsOpened = Animator.StringToHash("IsOpened");

        public bool pClosed
        {
            get;
            set;
        }

        void Awake()
        {
            hfsm_ = GetComponent<HFSMComponent>();
            animator_ = GetComponent<Animator>();
        }

        public void StartAtomic(DialogueAtomic atomic)
        {
            hfsm_.PushEvent(6, this, atomic);
        }

        public void Delay(float seconds)
        {
            hfsm_.PushEvent(11, this, seconds);
        }

        public void DialogueFinished()
        {
            hfsm_.PushEvent(9, this);
        }

        public void SetText(string text, int count)
        {
            // The whole text is always written: the first count characters in one tagged run and
            // the rest in another. For example, count 3 of "Hello" gives "Hel" and "lo". Count
            // must lie between 0 and text.Length.
            string count_text = "[000000FF]" + text.Substring(0, count) + "[-]";
            string not_count_text = "[00000000]" + text.Substring(count, text.Length - count) + "[-]";
            text_.text = count_text + not_count_text;
        }

        public void StartOpeningAnimation()
        {
            animator_.SetBool(sIsOpened, true);
        }

        public void StartClosingAnimation()
        {
            animator_.SetBool(sIsOpened, false);
        }

        public void OpeningFinished()
        {
            hfsm_.PushNotification(0);
        }

        public void ClosingFinished()
        {
            hfsm_.PushNotification(0);
        }
    }
}
