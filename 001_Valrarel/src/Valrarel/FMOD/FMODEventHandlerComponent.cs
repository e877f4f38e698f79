/*
 * Component whose public methods play FMOD events: one-shots through FMODUtility at a chosen
 * transform, and sounds on channel 0 of an assigned ValrarelSoundEmitter.
 */
using UnityEngine;

namespace Valrarel.FMOD
{
	// A base FMOD handler class that is used to generate the FMOD event handlers
	// in the inspector
	public class FMODEventHandlerComponent : MonoBehaviour
	{
        [SerializeField] ValrarelSoundEmitter sound_emitter_;
        [SerializeField] Transform oneshot_custom_transform_;



        // ------------------------------------------------------------------------------------------
        #region Properties
        protected ValrarelSoundEmitter pSoundEmitter { get { return sound_emitter_; } }
        #endregion



        // ------------------------------------------------------------------------------------------
        #region public api
        public void PlayFMODOneShotEvent(string event_path)
        {
            // Plays at oneshot_custom_transform_ when one is assigned, otherwise at this
            // component's own transform.
            Utilities.FMODUtility.PlayFMODOneShot(
                ((oneshot_custom_transform_ != null) ? oneshot_custom_transform_ : transform),
                event_path);
        }

        /// <summary>
        /// Passing true keeps an identical event that is already playing; the AlwaysStart variant
        /// passes false and restarts it.
        /// </summary>
        public void PlayFMODEvent_Channel0_StartOnEventChange(FMODAsset sound_asset)
        {
            sound_emitter_.Play(0, sound_asset.path, true);
        }

        public void PlayFMODEvent_Channel0_AlwaysStart(FMODAsset sound_asset)
        {
            sound_emitter_.Play(0, sound_asset.path, false);
        }
        #endregion
	}
}
