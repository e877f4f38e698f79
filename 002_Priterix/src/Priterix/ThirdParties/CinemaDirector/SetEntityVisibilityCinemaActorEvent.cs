/*
 * Cutscene actor event that applies a stored entity visibility, shadow and light state to the
 * actor's EntityComponent on Trigger and restores the values it saved on Reverse.
 */
using CinemaDirector;
using UnityEngine;
using Priterix.Narrative;

namespace Priterix.ThirdParties.CinemaDirector
{
    [CutsceneItem("Valrarel", "Set Entity Visibility", CutsceneItemGenre.ActorItem)]
    public class SetEntityVisibilityCinemaActorEvent : CinemaActorEvent
    {
        [SerializeField]
        private EntityVisibilityState visibility_state_;
        /// <summary>
        /// The three backups are written by Trigger and read by Reverse, so Reverse only undoes a
        /// Trigger that ran on an actor with an EntityComponent.
        /// </summary>
        private bool backup_visibility_;
        private bool backup_shadow_visibility_;
        private bool backup_light_visibility_;
        public override void Trigger(GameObject Actor)
        {
            EntityComponent entity_comp = Actor.GetComponent<EntityComponent>();

            if (entity_comp != null)
            {
                entity_comp.GetVisibility(out backup_visibility_, out backup_shadow_visibility_, out backup_light_visibility_);
                entity_comp.SetVisibility(visibility_state_.pVisibility, visibility_state_.pShadowVisibility, visibility_state_.pLightVisibility);
            }
        }
        public override void Reverse(GameObject Actor)
        {
            EntityComponent entity_comp = Actor.GetComponent<EntityComponent>();

            if (entity_comp != null)
            {
                entity_comp.SetVisibility(backup_visibility_, backup_shadow_visibility_, backup_light_visibility_);
            }
        }
    }
}
