/*
 * Starts one weighted random idle dialogue at a time on this object through DialogueManager, and
 * blocks another until the running one is released.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Priterix.Dialogue
{
    // 如果存在对话，则显示空闲的对话，以不同的概率
    [RequireComponent(typeof(DialogueBoxDisplayerComponent))]
    public class IdleDialoguesComponent : MonoBehaviour
    {
        [SerializeField]
        private List<DialogueProbabilityPair> dialogues_;

        private float probabilities_sum_;
        private DialogueComponent active_dialogue_;

        private void Awake()
        {
            // Sums the weights once in Awake; later calls rely on this cached total.
            for (int i = 0; i < dialogues_.Count; i++)
            {
                probabilities_sum_ += dialogues_[i].pPair2;
            }
        }

        public void ShowAnIdleDialogue(object sender, object parameter)
        {
            if(active_dialogue_ == null)
            {
                float temp_probablity = Random.Range(0, probabilities_sum_);
                int index;
                // Walks down the weights until the draw fits: weights 1 and 3 (sum 4) with a draw
                // of 2.5 pass entry 0 (2.5 > 1, leaving 1.5) and stop at entry 1.
                for(index = 0; temp_probablity > dialogues_[index].pPair2; temp_probablity -= dialogues_[index].pPair2, index++);

                DialogueAsset selected_dialogue = dialogues_[index].pPair1;
                // An entry with no asset uses up the draw but starts nothing.
                if(selected_dialogue != null)
                {
                    active_dialogue_ = DialogueManager.sDialogueManager.StartDialogue(selected_dialogue, new List<GameObject>() { gameObject }, on_dialogue_release:DialogueReleased);
                }
            }
        }

        private void DialogueReleased()
        {
            // Clearing this lets the next call start a new dialogue.
            active_dialogue_ = null;
        }
    } // class IdleDialoguesComponent
}
