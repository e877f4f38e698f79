/*
 * One line of dialogue: which character speaks, text revealed one character at a time, and
 * optional events invoked on entry and exit. Enter resets progress, Update advances it from the
 * game clock and writes it to a box, and Exit invokes the exit event.
 */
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

            // Progress is stored on the atomic itself, so Enter must run before the first Update
            // of each showing. The enter event runs before the reset.
            current_dialoge_atomic_character_count_ = 0;
            pIsEnded = false;
            timer_ = 0.0f;
        }

        // Typewriter: every kDelayBetweenCharacters one more character of text_ is shown through
        // the box; once the whole text is shown the atomic is ended.
        public void Update(DialogueBoxComponent box)
        {
            if (pIsEnded)
            {
                return;
            }

            timer_ += Time.pGame.pDeltaTime;
            // Leftover time carries over. A 0.07 s frame reveals two characters (0.07 → 0.04 →
            // 0.01) and keeps 0.01 for the next frame, and the length check stops the count at
            // text_.Length.
            while (timer_ >= kDelayBetweenCharacters && current_dialoge_atomic_character_count_ < text_.Length)
            {
                timer_ -= kDelayBetweenCharacters;
                current_dialoge_atomic_character_count_++;
            }

            box.SetText(text_, current_dialoge_atomic_character_count_);

            // Empty text ends on the first Update.
            if (current_dialoge_atomic_character_count_ >= text_.Length)
            {
                pIsEnded = true;
            }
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
