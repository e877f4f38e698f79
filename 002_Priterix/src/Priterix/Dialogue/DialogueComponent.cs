/*
 * Runs one conversation. Initialize acquires a pooled box per character. Each time a box finishes
 * a line, AtomicFinished moves to the next atomic, starts it on its speaker's box and closes boxes
 * whose characters have no lines left. LateUpdate keeps open boxes over their characters. Once the
 * atomics are used up and every box reports closed, Update returns the object to the pool and
 * calls the release callback.
 */
using System.Collections.Generic;
using UnityEngine;
using Valrarel.Utilities;
using Valrarel;
using System;
using Valrarel.Pool;

namespace Priterix.Dialogue
{
    public class DialogueComponent : MonoBehaviour
    {
        [SerializeField]
        private Valrarel.Handle.PrefabHandle dialogue_box_prefab_handle_;

        private UI.UIParliament hud_component_;
        private Camera game_camera_;
        private List<Pair<DialogueBoxDisplayerComponent, DialogueBoxComponent>> dialogue_boxs_;

        private DialogueAsset dialogue_;
        private int current_dialoge_atomic_index_;

        private Action on_dialogue_released_;

        /// <summary>
        /// characters[i] must be the object for dialogue.pCharacters[i]: box i is paired with that
        /// object's displayer, and atomics pick boxes by the same index. On a count mismatch, or
        /// when no MainCamera-tagged object exists, it logs and releases at once.
        /// </summary>
        public void Initialize(DialogueAsset dialogue, List<GameObject> characters, Action on_dialogue_release)
        {
            on_dialogue_released_ = on_dialogue_release;

            hud_component_ = UI.UIParliament.sSingleton;

            dialogue_ = dialogue;

            GameObject hud_camera_object = GameObject.FindGameObjectWithTag("MainCamera");
            if (hud_camera_object != null)
            {
                game_camera_ = hud_camera_object.GetComponent<Camera>();

                int count = dialogue.pCharacters.Count;

                if (count != characters.Count)
                {
                    LogUtility.Log(ConstValues.LogSenders.kDialogueComponent, "Dialogue characters count mismatch!", LogTypeEnum.Error);

                    ReleaseDialogue();
                }
                else
                {
                    Transform trans = transform;
                    dialogue_boxs_ = new List<Pair<DialogueBoxDisplayerComponent, DialogueBoxComponent>>(count);
                    for (int i = 0; i < count; i++)
                    {
                        GameObject dialogue_box_object = dialogue_box_prefab_handle_.AcquireInstance();
                        dialogue_box_object.transform.parent = trans;
                        dialogue_box_object.transform.localPosition = Vector3.zero;
                        dialogue_box_object.transform.localScale = Vector3.one;

                        DialogueBoxDisplayerComponent dialogue_box_displayer = characters[i].GetComponent<DialogueBoxDisplayerComponent>();
                        DialogueBoxComponent dialogue_box = dialogue_box_object.GetComponent<DialogueBoxComponent>();
                        dialogue_boxs_.Add(new Pair<DialogueBoxDisplayerComponent, DialogueBoxComponent>(dialogue_box_displayer, dialogue_box));
                    }

                    SetBoxPosititions();

                    // Set to -1 so the AtomicFinished call below advances to index 0 and starts
                    // the first line. With no atomics it instead closes every box.
                    current_dialoge_atomic_index_ = -1;

                    AtomicFinished();
                }
            }
            else
            {
                LogUtility.Log(ConstValues.LogSenders.kDialogueComponent, "No HUD camera!", LogTypeEnum.Error);

                ReleaseDialogue();
            }
        }

        /// <summary>
        /// Forwards the pause to the current speaker's box; past the last atomic nothing happens.
        /// </summary>
        public void Delay(float seconds)
        {
            if (current_dialoge_atomic_index_ < dialogue_.pAtomics.Count)
            {
                dialogue_boxs_[dialogue_.pAtomics[current_dialoge_atomic_index_].pCharacter].pPair2.Delay(seconds);
            }
        }

        /// <summary>
        /// Closed boxes are skipped and keep their last position. The Vector2 offset gains z = 0
        /// before it is added.
        /// </summary>
        private void SetBoxPosititions()
        {
            for (int i = 0; i < dialogue_boxs_.Count; i++)
            {
                if (!dialogue_boxs_[i].pPair2.pClosed)
                {
                    Transform character_trans = dialogue_boxs_[i].pPair1.transform;
                    Vector3 offset = dialogue_boxs_[i].pPair1.pOffset;
                    Vector3 pos = character_trans.position + offset;

                    dialogue_boxs_[i].pPair2.transform.position = pos;
                }
            }
        }

        /// <summary>
        /// Called once from Initialize and then from each box's Wait state, so the index advances
        /// one step per finished line.
        /// </summary>
        public void AtomicFinished()
        {
            current_dialoge_atomic_index_++;
            if (current_dialoge_atomic_index_ < dialogue_.pAtomics.Count)
            {
                DialogueAtomic atomic = dialogue_.pAtomics[current_dialoge_atomic_index_];
                dialogue_boxs_[atomic.pCharacter].pPair2.StartAtomic(atomic);
            }

            CloseNotUsingBoxes();
        }

        /// <summary>
        /// Every box whose character speaks at the current index or later stays open, and the rest
        /// get DialogueFinished. With speakers [0, 1, 0], both boxes stay open at index 1, box 1
        /// closes at index 2, and box 0 closes at index 3.
        /// </summary>
        private void CloseNotUsingBoxes()
        {
            List<int> not_closed = new List<int>();
            for (int i = current_dialoge_atomic_index_; i < dialogue_.pAtomics.Count; i++)
            {
                int character = dialogue_.pAtomics[i].pCharacter;
                if (!not_closed.Contains(character))
                {
                    not_closed.Add(character);
                }
            }

            for (int i = 0; i < dialogue_.pCharacters.Count; i++)
            {
                if (!not_closed.Contains(i))
                {
                    dialogue_boxs_[i].pPair2.DialogueFinished();
                }
            }
        }

        /// <summary>
        /// Returns this object to the pool before calling the callback.
        /// </summary>
        private void ReleaseDialogue()
        {
            ObjectPool.sSingleton.ReleaseInstance(gameObject, false);
            if (on_dialogue_released_ != null)
            {
                on_dialogue_released_();
            }
        }

        #region Unity
        /// <summary>
        /// Runs after every Update, so boxes follow where their characters ended up this frame.
        /// </summary>
        void LateUpdate()
        {
            SetBoxPosititions();
        }

        /// <summary>
        /// Waits for the last Closing states to reach Closed, which sets pClosed, before releasing.
        /// </summary>
        void Update()
        {
            if (current_dialoge_atomic_index_ >= dialogue_.pAtomics.Count)
            {
                bool all_boxes_close = true;
                for (int i = 0; i < dialogue_boxs_.Count; i++)
                {
                    if (!dialogue_boxs_[i].pPair2.pClosed)
                    {
                        all_boxes_close = false;
                        break;
                    }
                }

                if (all_boxes_close)
                {
                    ReleaseDialogue();
                }
            }
        }
        #endregion
    }
}
