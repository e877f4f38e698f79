/*
 * Entry point for starting dialogues. Awake stores this instance in sDialogueManager, and
 * StartDialogue spawns a pooled dialogue object under it and initializes that object.
 */
using System.Collections.Generic;
using UnityEngine;
using Valrarel.Handle;
using System;

namespace Priterix.Dialogue
{
    public class DialogueManager : MonoBehaviour
    {
        [SerializeField]
        public static DialogueManager sDialogueManager;

        [SerializeField]
        private PrefabHandle dialogue_prefab_handle_;

        /// <summary>
        /// The component is returned even if Initialize failed and already released it. The
        /// on_dialogue_release callback is how callers learn that the dialogue ended.
        /// </summary>
        public DialogueComponent StartDialogue(DialogueAsset dialogue, List<GameObject> characters, Action on_dialogue_release = null)
        {
            GameObject dialogue_object = dialogue_prefab_handle_.AcquireInstance();
            dialogue_object.transform.parent = gameObject.transform;
            dialogue_object.transform.localScale = Vector3.one;
            dialogue_object.transform.localPosition = Vector3.zero;
            DialogueComponent dialogue_component = dialogue_object.GetComponent<DialogueComponent>();
            dialogue_component.Initialize(dialogue, characters, on_dialogue_release);
            return dialogue_component;
        }

        private void Awake()
        {
            sDialogueManager = this;
        }
    }
}
