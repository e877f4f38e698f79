/*
 * Cutscene actor action that keeps the actor's ManorManagerHandle pushed while the cutscene time
 * is inside the action. Trigger, ReverseEnd and SetTime push, End and ReverseTrigger pop, and
 * OnDisable pops as well. The pushed_ flag keeps at most one push outstanding, and manor_options_
 * decides whether CinematicUtility's mimic handle is pushed or popped around each step.
 */
using CinemaDirector;
using UnityEngine;
using Priterix.Home;
using Priterix.Utilities;

namespace Priterix.ThirdParties.CinemaDirector
{
    [CutsceneItem("Valrarel", "Set Home Manager Handle", CutsceneItemGenre.ActorItem)]
    public class SetHomeManagerHandleCinemaActorAction : CinemaActorAction
    {
        [SerializeField]
        private ManorHandlePushPopOptions manor_options_;

        /// <summary>
        /// Guards against double pushes or pops, since SetTime calls PushIt repeatedly while
        /// scrubbing inside the action.
        /// </summary>
        private bool pushed_ = false;
        private ManorManagerHandle handle_;

        public override void End(GameObject Actor)
        {
            PopIt(true);
        }

        public override void Trigger(GameObject Actor)
        {
            PushIt(Actor);
        }

        public override void ReverseEnd(GameObject Actor)
        {
            PushIt(Actor);
        }
        public override void ReverseTrigger(GameObject Actor)
        {
            PopIt(true);
        }

        public override void SetTime(GameObject Actor, float time, float deltaTime)
        {
            PushIt(Actor);
        }

        /// <summary>
        /// A mimic Push is done before the handle push, a mimic Pop after it. If the actor has no
        /// handle, an error is logged and pushed_ stays false, so the next call tries again.
        /// </summary>
        private void PushIt(GameObject Actor)
        {
            if(!pushed_)
            {
                handle_ = Actor.GetComponent<ManorManagerHandle>();
                if(handle_!=null)
                {
                    if (manor_options_.pOnPushMimicAction == MimicManorHandleAction.Push)
                    {
                        CinematicUtility.PushMimicManorHandle();
                    }

                    handle_.Push();

                    if (manor_options_.pOnPushMimicAction == MimicManorHandleAction.Pop)
                    {
                        CinematicUtility.PopMimicManorHandle();
                    }

                    pushed_ = true;
                }
                else
                {
                    Debug.LogError("No home handle on actor!");
                }
            }
        }
        /// <summary>
        /// time_finished is false only from OnDisable, which pops the handle without any mimic
        /// action.
        /// </summary>
        private void PopIt(bool time_finished)
        {
            if(pushed_)
            {
                if (time_finished && manor_options_.pOnPopMimicAction == MimicManorHandleAction.Push)
                {
                    CinematicUtility.PushMimicManorHandle();
                }

                handle_.Pop();

                if (time_finished && manor_options_.pOnPopMimicAction == MimicManorHandleAction.Pop)
                {
                    CinematicUtility.PopMimicManorHandle();
                }

                pushed_ = false;

            }
        }
        /// <summary>
        /// Releases a push still held when the component is disabled mid-cutscene.
        /// </summary>
        private void OnDisable()
        {
            PopIt(false);
        }
    }
}
