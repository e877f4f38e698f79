/*
 * Dialogue event that, when invoked on enter or exit, pauses the current speaker's box for
 * delay_seconds_.
 */
using UnityEngine;

namespace Priterix.Dialogue
{
    public class DelayDialogueEvent : DialogueEventBase
    {
        [SerializeField] private float delay_seconds_;

        public override void InvokeEvent(DialogueComponent dialogue_component)
        {
            dialogue_component.Delay(delay_seconds_);
        }
    }
}
