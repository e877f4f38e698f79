/*
 * Turns a level setup into a paced, step-by-step trace and republishes its progress to listeners.
 * StartSetupingLevel creates a LevelTraceHandle, subscribes to its step and structure events and
 * sends a "LevelDesigner" message through the Hermes singleton. ExitLevel undoes that and sends
 * the exit message. While a trace exists, Update turns elapsed time into step tokens, and each
 * proxy creation step spends one, so generation advances about one step per delay_ seconds.
 * Listeners are called with no arguments and then read the state, structure and commit hash
 * through the getters.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Priterix.GameManager;

namespace Priterix.LevelGeneration
{
    public class LevelSceneSetuperComponent : MonoBehaviour, ILevelTraceStateContainer
    {
        private float timer_ = 0.0f;

        private LevelTraceHandle trace_ = null;
        /// <summary>
        /// Counts the steps the trace may still take: Update adds one for each elapsed delay_, and
        /// each proxy creation step removes one. The count can fall below zero, and later tokens
        /// first cover that deficit.
        /// </summary>
        private int step_token_count_ = 0;
        private LevelTraceState last_trace_state_;
        private MatrixStructure last_matrix_structure_;

        private event Action OnStateInvalidate;
        private event Action OnMatrixStructureCreated;

        private string commit_hash_;
        [SerializeField]
        private bool notify_narration_manager_ = false;
        [SerializeField]
        private float delay_;

        private void StartSetupingLevel(ScenePackage scene_package, SceneSetupDelegate on_scene_done)
        {
            this.trace_ = new LevelTraceHandle();
            trace_.OnProxyCreationStep += Trace_OnProxyCreationStep;
            trace_.OnMatrixStructureCreated += Trace_OnLevelStructureCreated;
            step_token_count_ = 0;
            last_trace_state_ = null;
            last_matrix_structure_ = null;

            commit_hash_ = GameManagerComponent.sSingleton.pGitHandle.GetCurrentCommitHash();

            // The payload starts with 0 here and with 1 in ExitLevel, both under the same
            // "LevelDesigner" name. The trace handle is carried next to the scene package, the
            // narration flag and the completion callback.
            var message = new Valrarel.Messaging.HermesMessage("LevelDesigner",
            new object[] { 0, scene_package, notify_narration_manager_, trace_, on_scene_done });
            Valrarel.Messaging.Hermes.sSingleton.DeliverMessage(message);
        }

        private void Trace_OnLevelStructureCreated(LevelTraceHandle trace_handle, MatrixStructure matrix_structure)
        {
            this.last_matrix_structure_ = matrix_structure;
            RaiseOnMatrixStructureCreated();
        }


        /// <summary>
        /// Must follow StartSetupingLevel, because it unsubscribes from trace_ without a null
        /// check. Setting trace_ to null also stops Update from making tokens.
        /// </summary>
        public void ExitLevel(SceneExitModeEnum exit_mode)
        {
            trace_.OnProxyCreationStep -= Trace_OnProxyCreationStep;
            trace_.OnMatrixStructureCreated -= Trace_OnLevelStructureCreated;
            trace_ = null;
            step_token_count_ = 0;
            last_trace_state_ = null;
            last_matrix_structure_ = null;
            var message = new Valrarel.Messaging.HermesMessage("LevelDesigner",
             new object[] { 1, exit_mode });
            Valrarel.Messaging.Hermes.sSingleton.DeliverMessage(message);
        }

        public void ExitLevel_EventHandler(object sender, object parameter)
        {
            var exit_mode = (SceneExitModeEnum)((int)parameter);
            this.ExitLevel(exit_mode);
        }
        public void StartSetupingLevel_EventHandler(object sender, object parameter)
        {
            // Expects an object array with the scene package at index 0 and the completion
            // delegate at index 2. A value of the wrong type at either index reaches
            // StartSetupingLevel as null through the as casts.
            var args = (object[])parameter;
            this.StartSetupingLevel((args[0] as ScenePackage), (args[2] as SceneSetupDelegate));
        }

        private void Trace_OnProxyCreationStep(LevelTraceHandle trace_paramters, LevelTraceState state)
        {
            // Cached before listeners are notified, because they read it back through
            // GetTraceState.
            last_trace_state_ = state;
            RaiseOnStateInvalidate();
            step_token_count_--;
            // With one token left, the count drops to 0 and the trace is marked not ready. It
            // stays that way until Update grants more tokens and sets the flag back to true.
            trace_paramters.SetIsReadyForNextStep(step_token_count_ > 0);
        }

        private void Update()
        {
            if (trace_ != null)
            {
                timer_ += Time.pGame.pDeltaTime;
                if (timer_ >= delay_)
                {
                    // Whole elapsed delays become tokens and the remainder is kept. For example,
                    // with delay_ 0.25 and timer_ 0.6, two tokens are added and timer_ drops to
                    // 0.1.
                    var new_tokens_count = Mathf.FloorToInt(timer_ / delay_);
                    step_token_count_ += new_tokens_count;
                    timer_ -= new_tokens_count * delay_;
                    if (trace_.GetIsReadyForNextStep() == false)
                    {
                        trace_.SetIsReadyForNextStep(true);
                    }
                }
            }
        }

        private void RaiseOnStateInvalidate()
        {
            if (OnStateInvalidate != null)
            {
                OnStateInvalidate();
            }
        }

        private void RaiseOnMatrixStructureCreated()
        {
            if (OnMatrixStructureCreated != null)
            {
                OnMatrixStructureCreated();
            }
        }

        public LevelTraceState GetTraceState()
        {
            return (last_trace_state_);
        }
        public MatrixStructure GetMatrixStructure()
        {
            return last_matrix_structure_;
        }

        public string GetCommitHash()
        {
            return commit_hash_;
        }

        public void RegisterStateInvalidateCallback(Action callback)
        {
            OnStateInvalidate += callback;
        }

        public void UnregisterStateInvalidateCallback(Action callback)
        {
            OnStateInvalidate -= callback;
        }
        public void RegisterMatrixStructureCreated(Action callback)
        {
            OnMatrixStructureCreated += callback;
        }

        public void UnregisterMatrixStructureCreated(Action callback)
        {
            OnMatrixStructureCreated -= callback;
        }
    }
}
