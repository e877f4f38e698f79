using ZenraRen;
using Valrarel.FMOD;
using Priterix.DivineRelic;
using Priterix.GameManager;
using Priterix.Sound;

namespace Priterix.Tutorial
{
    /// <summary>
    /// A class that controls the tutorial relic popup behavior.
    /// </summary>
    public class TutorialRelicPopupState : TutorialPopupState
    {
        /// <summary>
        /// Narration voice divine relic use.
        /// </summary>
        [ExposeField]
        private FMODEvent divine_relic_use_narration_;

        /// <summary>
        /// Called when the state is activated.
        /// </summary>
        /// <param name="event_code">HFSM code for this event.</param>
        /// <param name="sender">Object that triggered the event.</param>
        /// <param name="event_parameters">Parameters passed along with the event.</param>
        protected override void Enter(int event_code, object sender, params object[] event_parameters)
        {
            GameManagerComponent.sSingleton.GetPlayers(false)[0].pDivineRelicContainer.AddOnUsableDevineRelicActivatedCallback(RelicUsed_PlayerCallback);
            base.Enter(event_code, sender, event_parameters);
        }

        /// <summary>
        /// Event received when player use the divine relic.
        /// </summary>
        private void RelicUsed_PlayerCallback(UsableDivineRelicBase relic)
        {
            PushEvent((int)TutorialHFSMProjectSettings_EventsEnum.ESCAPE, this);
            NarrationVoiceManagerComponent.sSingleton.PlayNarrationVoice(divine_relic_use_narration_.GetEventPath());
        }

        /// <summary>
        /// Called right before exiting this state.
        /// </summary>
        /// <param name="event_code">HFSM code for this event.</param>
        /// <param name="sender">Object that triggered the event.</param>
        /// <param name="event_parameters">Parameters passed along with the event.</param>
        protected override void Exit(int event_code, object sender, params object[] event_parameters)
        {
            GameManagerComponent.sSingleton.GetPlayers(false)[0].pDivineRelicContainer.RemvoeOnUsableDevineRelicActivatedCallback(RelicUsed_PlayerCallback);
            base.Exit(event_code, sender, event_parameters);
        }
    }
}
