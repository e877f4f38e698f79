/*
 * A dialogue asset paired with a float probability, marked Serializable.
 */
using UnityEngine;
using Valrarel;
using System;

namespace Priterix.Dialogue
{
    [Serializable]
    public class DialogueProbabilityPair : Pair<DialogueAsset, float>
    {
        public DialogueProbabilityPair(DialogueAsset dialogue, float probability)
            : base(dialogue, probability)
        { }
    }
}
