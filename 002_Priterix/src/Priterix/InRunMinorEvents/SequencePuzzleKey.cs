/*
 * Represents one pressable key of the sequence puzzle, holding a dealt index and its symbol
 * sprites. When a player's collider presses it, the key switches its trigger off and compares its
 * index with the owner's next expected index. It then reports either a correct or a wrong press.
 * Activate followed by ActivateAnimationOver re-enables the trigger, while ResetKey and DisableKey
 * take the key out of play.
 */
using Priterix.InRunMinorEvents;
using Valrarel.FMOD;
using Priterix.Sound;
using Priterix.Loot;
using Priterix.Common;
using Priterix.LevelGeneration;
using Priterix.Utilities;
using UnityEngine;

namespace Priterix.InRunMinorEvents
{
    public class SequencePuzzleKey : MonoBehaviour
    {
        #region [Variable Definitions]
        //-------------------------

        #region [Animations]
        //---
        [SerializeField]
        private Animator animator_ = null;
        #endregion

        #region [Activation/Triggers]
        //---
        [SerializeField]
        private Plugins.Physics.TriggerComponent trigger_ = null;
        #endregion

        #region [Main variables]
        private SequencePuzzle owner_;
        /// <summary>
        /// Zero until assignReward runs; the owner's expected index starts at 1, so an unassigned
        /// key never counts as correct.
        /// </summary>
        private int assignedIndex = 0;

        /// <summary>
        /// True from a press until that press proves correct, so after a wrong press only the
        /// failed key stays selected and ResetKey leaves it alone.
        /// </summary>
        private bool isSelected = false;
        private bool isInIdle = true;

        [SerializeField]
        private SpriteRenderer symbol_ = null;
        [SerializeField]
        private SpriteRenderer symbol_Glow_ = null;

        private static class AnimationNames
        {
            public static string keyIdle = "Key Idle";
            public static string keyDisabled = "Key Disabled";
            public static string keyFail = "Key Tiger";
            public static string keyDisabling = "Key Disabling";
            public static string keyReward = "Key Lady";
            public static string keyEnabled = "Key Enabled";
            public static string keyActivate = "Key Activation";
        }

        #endregion

        //-------------------------
        #endregion


        #region [Main Functions]
        //-------------------------

        public void assignReward(int index, SequencePuzzle owner, Sprite sprite, Sprite glow)
        {
            assignedIndex = index;
            owner_ = owner;
            // Clearing both flags lets the same key be dealt a new index on each acquisition.
            isInIdle = true;
            isSelected = false;
            symbol_.sprite = sprite;
            symbol_Glow_.sprite = glow;
        }

        #endregion

        #region [Utility Functions]
        //-------------------------

        public void OnKeyPressed(object sender, object parameter)
        {
            // The parameter is cast directly to Collider2D, so other types throw.
            if (((Collider2D)parameter).CompareTag("PlayerTag"))
            {
                isSelected = true;
                OnSelected();
            }
        }

        public void Activate()
        {
            animator_.Play(AnimationNames.keyActivate);
        }

        public void ActivateAnimationOver()
        {
            animator_.Play(AnimationNames.keyIdle);
            trigger_.enabled = true;
        }

        public void DisableKey()
        {
            animator_.Play(AnimationNames.keyDisabling);
            trigger_.enabled = false;
        }

        public void OnSelected()
        {
            // The trigger goes off before the owner is told, so one press can't be reported twice.
            trigger_.enabled = false;
            if (owner_.GetNextIndexToFind() == assignedIndex)
            {
                animator_.Play(AnimationNames.keyReward);
                owner_.CorrectSequence();
                isInIdle = false;
                // Clearing the selection lets a later wrong press disable this already solved key
                // through ResetKey.
                isSelected = false;
            }
            else 
            {
                animator_.Play(AnimationNames.keyFail);
                owner_.WrongSequnece(this);
            }
        }

        public void ResetKey()
        {
            if (!isSelected)
            {
                DisableKey();
            }
        }

        public void DisablingFinished()
        {
            animator_.Play(AnimationNames.keyDisabled);
        }

        public void OnLadyOver()
        {
            animator_.Play(AnimationNames.keyEnabled);
        }

        #endregion

        //-------------------------
    }
}
