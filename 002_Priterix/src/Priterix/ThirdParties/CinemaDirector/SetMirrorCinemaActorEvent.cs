/*
 * Cutscene actor event that sets the actor's SpriteRendererMirror pIsMirror flag on Trigger,
 * saving the old value, and restores it on Reverse. A missing component is logged as an error with
 * this event as context.
 */
using CinemaDirector;
using UnityEngine;
using Valrarel.Utilities;

namespace Priterix.ThirdParties.CinemaDirector
{
    [CutsceneItem("Valrarel", "Set Mirror", CutsceneItemGenre.ActorItem)]
    public class SetMirrorCinemaActorEvent : CinemaActorEvent
    {
        private const string kLogName = "SetMirrorCinemaActorEvent";
        [SerializeField]
        private bool value_;
        private bool backup_;

        public override void Reverse(GameObject Actor)
        {
            SpriteRendererMirror mirror = Actor.GetComponent<SpriteRendererMirror>();
            if (mirror == null)
                LogUtility.Log(kLogName, "No SpriteRendererMirror component found!", LogTypeEnum.Error, this);
            else
                mirror.pIsMirror = backup_;
        }
        public override void Trigger(GameObject Actor)
        {
            SpriteRendererMirror mirror = Actor.GetComponent<SpriteRendererMirror>();
            if (mirror == null)
                LogUtility.Log(kLogName, "No SpriteRendererMirror component found!", LogTypeEnum.Error, this);
            else
            {
                backup_ = mirror.pIsMirror;
                mirror.pIsMirror = value_;
            }
        }
    }
}
