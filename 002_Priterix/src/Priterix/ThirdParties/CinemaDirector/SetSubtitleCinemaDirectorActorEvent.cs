/*
 * Cutscene actor event that replaces the text of the actor's SubtitleHandle on Trigger, saving the
 * previous text, and puts it back on Reverse.
 */
using CinemaDirector;
using UnityEngine;
using Priterix.Subtitle;

namespace Priterix.ThirdParties.CinemaDirector
{
    [CutsceneItem("Valrarel/Subtitle", "Set Text", CutsceneItemGenre.ActorItem)]
    public class SetSubtitleCinemaDirectorActorEvent : CinemaActorEvent
    {
        [SerializeField]
        private string value_;

        private string backup_;

        public override void Reverse(GameObject Actor)
        {
            SubtitleHandle handle = Actor.GetComponent<SubtitleHandle>();
            handle.pText = backup_;
        }
        public override void Trigger(GameObject Actor)
        {
            SubtitleHandle handle = Actor.GetComponent<SubtitleHandle>();

            backup_ = handle.pText;
            handle.pText = value_;
        }
    }
}
