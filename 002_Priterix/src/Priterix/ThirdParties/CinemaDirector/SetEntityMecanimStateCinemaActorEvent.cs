/*
 * Cutscene actor event that starts an entity animator state named by an EntityMecanimStateEnum.
 * Trigger saves the actor's AnimatorTimeApplierComponent relative speed, replaces it with
 * time_factor_, and plays the state; Reverse puts the saved speed back. Actors without an Animator
 * are ignored, and any exception from playing is logged rather than thrown.
 */
using CinemaDirector;
using System;
using UnityEngine;
using UnityEngine.Events;
using Priterix.Narrative;
using Valrarel.Utilities;

namespace Priterix.ThirdParties.CinemaDirector
{
    [CutsceneItem("Animator", "Play Entity Animation", CutsceneItemGenre.ActorItem, CutsceneItemGenre.MecanimItem)]
    public class SetEntityMecanimStateCinemaActorEvent : CinemaActorEvent
    {
        public const string kLogName = "SetEntityMecanimStateCinemaActorEvent";

        [SerializeField]
        private float time_factor_ = 1.0f;

        public int Layer = -1;

        /// <summary>
        /// Together with Layer at -1, this matches the default arguments of Animator.Play.
        /// </summary>
        private float Normalizedtime = float.NegativeInfinity;

        /// <summary>
        /// Speed saved by Trigger for Reverse; it only holds a real value after Trigger ran on an
        /// actor with an AnimatorTimeApplierComponent.
        /// </summary>
        private float backup_speed_;

        public EntityMecanimStateEnum state_enum_;

        override public void Trigger(GameObject actor)
        {
            Animator animator = actor.GetComponent<Animator>();
            AnimatorTimeApplierComponent time_applier = actor.GetComponent<AnimatorTimeApplierComponent>();

            if (animator == null)
                return;

            string state = state_enum_.GetEntityMecanimStateName();

            try
            {

                if (time_applier != null)
                {
                    backup_speed_ = time_applier.pRelativeSpeed;
                    time_applier.pRelativeSpeed = time_factor_;
                }
                animator.Play(state, Layer, Normalizedtime);
            }
            catch(Exception e)
            {
                LogUtility.Log(kLogName, "Error on playing animation state '" + state + "' on '" + actor.name + "'\nMessage: " + e.ToString(), LogTypeEnum.Error);
            }
        }

        /// <summary>
        /// Restores only the playback speed; the animator state started by Trigger is left playing.
        /// </summary>
        override public void Reverse(GameObject Actor)
        {
            Animator animator = Actor.GetComponent<Animator>();
            AnimatorTimeApplierComponent time_applier = Actor.GetComponent<AnimatorTimeApplierComponent>();

            if (animator == null)
                return;

            if (time_applier != null)
                time_applier.pRelativeSpeed = backup_speed_;
        }

    }
}
