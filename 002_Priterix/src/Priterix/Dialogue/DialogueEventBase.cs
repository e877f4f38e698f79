/*
 * Base for dialogue events that act on a running DialogueComponent.
 */
using UnityEngine;

namespace Priterix.Dialogue
{
    public abstract class DialogueEventBase : ScriptableObject
    {
        public abstract void InvokeEvent(DialogueComponent dialogue_component);
    }
}
