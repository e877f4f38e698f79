/*
 * Cutscene actor event that, on Trigger, sets a named parameter to a fixed value on the first
 * ValrarelSoundEmitter found on the actor or its children.
 */
using Valrarel.FMOD;
using CinemaDirector;
using UnityEngine;

namespace Priterix.ThirdParties.CinemaDirector
{
    [CutsceneItem("Valrarel/FMOD", "Set event parameter", CutsceneItemGenre.ActorItem)]
    public class SetFMODEventParameterCinemaActorEvent : CinemaActorEvent
    {
        [SerializeField]
        private int emitter_index_;
        [SerializeField]
        private string parameter_name_;
        [SerializeField]
        private float parameter_value_;

        /// <summary>
        /// An actor without an emitter is skipped silently, and Reverse is not overridden.
        /// </summary>
        override public void Trigger(GameObject Actor)
        {
            ValrarelSoundEmitter emitter = Actor.GetComponentInChildren<ValrarelSoundEmitter>();
            if(emitter!=null)
                emitter.SetParameterValue(emitter_index_, parameter_name_, parameter_value_);
        }
    }
}
