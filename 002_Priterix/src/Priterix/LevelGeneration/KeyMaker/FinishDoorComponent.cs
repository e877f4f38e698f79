/*
 * Ends the level when the finish door is interacted with while it is unlocked. Acquisition clears
 * the lock flag, the lock and unlock handlers set it, and an interaction while unlocked disables
 * further interaction, fades out and then reports the level finished with a chapter-cleared
 * message.
 */
using UnityEngine;
using Priterix.GameManager;
using Priterix.Utilities;
using Valrarel.Events;

namespace Priterix.LevelGeneration.KeyMaker
{
    //-------------------------------------------------------------------
    public class FinishDoorComponent : MonoBehaviour
    {
        //-------------------------------------------------------------------
        private bool m_isDoorLocked = false;

        //-------------------------------------------------------------------
        // Serialiable Data Members
        [SerializeField]
        private Priterix.Utilities.InGameInteractibleComponent ingame_interactible_compnent_ = null;
        //-------------------------------------------------------------------
        // Event Callbacks
        public void OnAcquired_EventHandler(object sender, object parameter)
        {
            // Acquisition turns the interactible back on and clears the lock, because a previous
            // interaction on this instance may have disabled it.
            ingame_interactible_compnent_.enabled = true;
            m_isDoorLocked = false;
        }

        public void OnLocked_EventHandler(object sender, object parameter)
        {
            m_isDoorLocked = true;
        }

        public void OnUnlocked_EventHandler(object sender, object parameter)
        {
            m_isDoorLocked = false;
        }

        public void OnInteraction_EventHandler(object sender, object parameter)
        {
            if (!m_isDoorLocked)
            {
                // Interaction is disabled before the fade so it cannot fire again while the fade
                // runs.
                ingame_interactible_compnent_.enabled = false;
                CinematicUtility.FadeOut(() => 
                {
                    // This runs only as the fade-out callback, once the fade completes.
                    GameManager.GameFlowInterface.Scenes.Playing.LevelFinished(ConstValues.SessionEndMessages.GetChapterClearedMessage(), false);
                });
            }
        }
        //-------------------------------------------------------------------
    }
}
