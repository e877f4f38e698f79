using System;
using UnityEngine;

namespace Priterix.Dialogue
{
    [Serializable]
    public class DialogueAtomic
    {
        private const float kDelayBetweenCharacters = 0.03f;

        [SerializeField] private int character_;
        [SerializeField] private DialogueEventBase on_enter_;
        [SerializeField] private string text_;
        [SerializeField] private DialogueEventBase on_exit_;

        private int current_dialoge_atomic_character_count_;
        private float timer_;

        public int pCharacter
        {
            get
            {
                return character_;
            }
        }

        public bool pIsEnded
        {
            get;
            private set;
        }

        public void Enter(DialogueComponent dialogue_component)
        {
            if (on_enter_ != null)
            {
                on_enter_.InvokeEvent(dialogue_component);
            }

            current_dialoge_atomic_character_count_ = 0;
            pIsEnded = false;
            timer_ = 0.0f;
        }

        public void Exit(DialogueComponent dialogue_component)
        {
            if (on_exit_ != null)
            {
                on_exit_.InvokeEvent(dialogue_component);
            }
        }
    }
}
