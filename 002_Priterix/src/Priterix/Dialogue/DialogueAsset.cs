/*
 * Dialogue data asset: the speaking roles in order, plus the lines whose pCharacter indexes that
 * list. DialogueComponent requires one character object per role.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Priterix.Dialogue
{
    public class DialogueAsset : ScriptableObject
    {
        [SerializeField] private List<string> characters_;
        [SerializeField] private List<DialogueAtomic> atomics_;

        public List<string> pCharacters
        {
            get
            {
                return characters_;
            }
        }

        public List<DialogueAtomic> pAtomics
        {
            get
            {
                return atomics_;
            }
        }
    }
}
