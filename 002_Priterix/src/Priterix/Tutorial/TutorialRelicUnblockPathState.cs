using ZenraRen;
using Valrarel.FMOD;
using UnityEngine;
using Priterix.DivineRelic;
using Priterix.GameManager;
using Priterix.Sound;

namespace Priterix.Tutorial
{
    /// <summary>
    /// A class that controls the tutorial moving forward behavior with gathering a divine relics.
    /// </summary>
    public class TutorialRelicUnblockPathState : TutorialUnblockPathState
    {
        /// <summary>
        /// Narration voice divine relic gather.
        /// </summary>
        [ExposeField]
        private FMODEvent divine_relic_gather_narration_;

        /// <summary>
        /// Called when the state is activated.
        /// </summary>
        /// <param name="event_code">HFSM code for this event.</param>
        /// <param name="sender">Object that triggered the event.</param>
        /// <param name="event_parameters">Parameters passed along with the event.</param>
        protected override void Enter(int event_code, object sender, params object[] event_parameters)
        {
            GameManagerComponent.sSingleton.GetPlayers(false)[0].pDivineRelicContainer.OnUsableDivineRelicAdded += RelicUsed_PlayerCallback;
            base.Enter(event_code, sender, event_parameters);
        }

        /// <summary>
        /// Event received when player gathers the divine relic.
        /// </summary>
        private void RelicUsed_PlayerCallback(UsableDivineRelicBase relic)
        {
            PushEvent((int)TutorialHFSMProjectSettings_EventsEnum.RelicGathered, this);
            PushEvent((int)TutorialHFSMProjectSettings_EventsEnum.CheckRelic, this);
            NarrationVoiceManagerComponent.sSingleton.PlayNarrationVoice(divine_relic_gather_narration_.GetEventPath());
        }

        /// <summary>
        /// Called right before exiting this state.
        /// </summary>
        /// <param name="event_code">HFSM code for this event.</param>
        /// <param name="sender">Object that triggered the event.</param>
        /// <param name="event_parameters">Parameters passed along with the event.</param>
        protected override void Exit(int event_code, object sender, params object[] event_parameters)
        {
            GameManagerComponent.sSingleton.GetPlayers(false)[0].pDivineRelicContainer.OnUsableDivineRelicAdded -= RelicUsed_PlayerCallback;
            base.Exit(event_code, sender, event_parameters);
        }
    }
}
