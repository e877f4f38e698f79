/*
 * Cutscene actor event that sends a Hermes message addressed to "MusicManager" carrying a fixed
 * leading integer, then the emitter index, parameter name and value.
 */
using Valrarel.Messaging;
using CinemaDirector;
using UnityEngine;

namespace Priterix.ThirdParties.CinemaDirector
{
    [CutsceneItem("Valrarel/FMOD", "Set global event parameter", CutsceneItemGenre.ActorItem)]
    public class SetGlobalFMODEventParameterCinemaActorEvent : CinemaActorEvent
    {
        [SerializeField]
        private int emitter_index_;
        [SerializeField]
        private string parameter_name_;
        [SerializeField]
        private float parameter_value_;

        /// <summary>
        /// The actor is not used; the message goes through the Hermes singleton.
        /// </summary>
        override public void Trigger(GameObject Actor)
        {
            Hermes.sSingleton.DeliverMessage(
                new HermesMessage("MusicManager", new object[] { 4, emitter_index_, parameter_name_, parameter_value_ }));
        }
    }
}
