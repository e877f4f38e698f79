using ZenraRen;
using Valrarel.FMOD;
using UnityEngine;
using Priterix.GameManager;
using Priterix.Rune;
using Priterix.Sound;

namespace Priterix.Tutorial
{
    /// <summary>
    /// A class that controls the tutorial rune popup behavior.
    /// </summary>
    public class TutorialRunePopupState : TutorialPopupState
    {
        /// <summary>
        /// Narration voice rune use.
        /// </summary>
        [ExposeField]
        private FMODEvent rune_narration_;

        /// <summary>
        /// Called when the state is activated.
        /// </summary>
        /// <param name="event_code">HFSM code for this event.</param>
        /// <param name="sender">Object that triggered the event.</param>
        /// <param name="event_parameters">Parameters passed along with the event.</param>
        protected override void Enter(int event_code, object sender, params object[] event_parameters)
        {
            GameManagerComponent.sSingleton.GetPlayers(false)[0].OnRuneChanged += RuneChanged_PlayerCallback;
            base.Enter(event_code, sender, event_parameters);
        }

        /// <summary>
        /// Event received when player use a rune.
        /// </summary>
        /// <param name="slot">The slot of the changed rune.</param>
        /// <param name="prev_rune">The previous rune in the slot.</param>
        /// <param name="new_rune">The new rune in the slot.</param>
        private void RuneChanged_PlayerCallback(RuneSlotEnum slot, RuneComponentBase prev_rune, RuneComponentBase new_rune)
        {
            PushEvent((int)TutorialHFSMProjectSettings_EventsEnum.ESCAPE, this);
            PushEvent((int)TutorialHFSMProjectSettings_EventsEnum.CheckRune, this);
            NarrationVoiceManagerComponent.sSingleton.PlayNarrationVoice(rune_narration_.GetEventPath());
        }

        /// <summary>
        /// Called right before exiting this state.
        /// </summary>
        /// <param name="event_code">HFSM code for this event.</param>
        /// <param name="sender">Object that triggered the event.</param>
        /// <param name="event_parameters">Parameters passed along with the event.</param>
        protected override void Exit(int event_code, object sender, params object[] event_parameters)
        {
            GameManagerComponent.sSingleton.GetPlayers(false)[0].OnRuneChanged -= RuneChanged_PlayerCallback;
            base.Exit(event_code, sender, event_parameters);
        }
    }
}
