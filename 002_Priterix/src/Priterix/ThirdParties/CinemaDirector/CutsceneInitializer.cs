using System;
using System.Collections.Generic;
using UnityEngine;
using CinemaDirector;
using Priterix;
using Valrarel;
using Valrarel.Events;
using Priterix.Subtitle;
using Priterix.Player;
using Priterix.Utilities;
using Priterix.Narrative;
using Priterix.CameraManager;
using Priterix.RenderOrder;

namespace Priterix.ThirdParties.CinemaDirector
{
    /// <summary>
    /// ExecuteInEditMode lets Update track editor previews while the game isn't playing.
    /// </summary>
    [ExecuteInEditMode]
    public class CutsceneInitializer : MonoBehaviour
    {
#pragma warning disable 0649 //the private fields assigned via the editor script.
        [SerializeField]
        private global::CinemaDirector.Cutscene cutscene_;
        /// <summary>
        /// Each entry pairs a camera handle with optional curves whose first keyed values are
        /// applied before the push.
        /// </summary>
        [SerializeField]
        private List<CameraHandleInitialData> camera_handles_;
        [SerializeField]
        private List<Priterix.Video.VideoPlayerHandle> video_player_handles_;
        [SerializeField]
        private List<Priterix.Director.DirectorHandle> director_handles_;
        [SerializeField]
        private List<Priterix.Subtitle.SubtitleHandle> subtitle_handles_;
        [SerializeField]
        private List<Priterix.Home.ManorManagerHandle> manor_handles_;
        /// <summary>
        /// Holds the mimic and black camera actions and the transitions used by PushCameraHandle
        /// and PopCameraHandle.
        /// </summary>
        [SerializeField]
        public CameraHandlePushPopOptions camera_options_;
        [SerializeField]
        private ManorHandlePushPopOptions manor_options_;
#pragma warning restore 0649

        /// <summary>
        /// The editor play flag from the previous Update, compared with the current one to catch
        /// start and stop changes.
        /// </summary>
        private bool last_is_playing_state_;

#pragma warning disable 0649 //the private fields assigned via the editor script.
        /// <summary>
        /// Each entry pairs an Animator with the state name it is forced into when the sequence
        /// starts.
        /// </summary>
        [PairPropertyDrawerAttribute(1, 0.6f)]
        [SerializeField]
        private List<AnimatorStateNamePair> animator_states_;
        /// <summary>
        /// Indexed in parallel with the runtime entities, so it needs at least as many entries as
        /// there are runtime entities.
        /// </summary>
        [SerializeField]
        private List<EntityMecanimStateEnum> players_state_;
#pragma warning restore 0649

        [SerializeField]
        private RenderOrder.YBasedRenderOrderModeEnum y_based_render_mode_;

        /// <summary>
        /// Cached by InitializeYBasedRenderOrderMode or InitializeEntitiesVisibilityState; null
        /// until one of them has run.
        /// </summary>
        private List<EntityComponent> entities_;
        private List<EntityComponent> runtime_entities_;

#pragma warning disable 0649 //the private fields assigned via the editor script.
        [SerializeField]
        private EntityVisibilityState entities_initial_visibility_state_;
        [SerializeField]
        private EntityVisibilityState entities_final_visibility_state_;

        [PairPropertyDrawerAttribute(1, 0.6f)]
        [SerializeField]
        private List<SpriteRendererMirrorState> mirror_states_;

        /// <summary>
        /// Parallel to the runtime entities by index, the same way players_state_ is.
        /// </summary>
        [SerializeField]
        private List<bool> runtime_entities_mirror_state_;
#pragma warning restore 0649

        /// <summary>
        /// Editor preview tracking in Update is active only while this is true.
        /// </summary>
        public bool pIsEditing { get; set; }

        /// <summary>
        /// Unity calls Reset when the component is added or reset in the editor; it picks up the
        /// sibling Cutscene and wires the default sequence events.
        /// </summary>
        private void Reset()
        {
            cutscene_ = GetComponent<global::CinemaDirector.Cutscene>();
            RegisterAllDefaultEvents();
        }

        private void Update()
        {
            if (cutscene_ != null && pIsEditing)
            {
                bool is_playing_now = cutscene_.GetIsPlayingInEditor();
                // A false to true change means a preview just started; true to false means it
                // stopped, which is handled as a normal finish rather than an abort.
                if (is_playing_now == true && last_is_playing_state_ == false)
                {
                    PushAll();
                }
                else if (is_playing_now == false && last_is_playing_state_ == true)
                {
                    PopAll(false);
                }

                last_is_playing_state_ = is_playing_now;
            }
        }

        #region "Push/Pop"

        /// <summary>
        /// Camera handles go first, so the camera is set before subtitles, video, director and
        /// manor handles.
        /// </summary>
        public void PushAll()
        {
            PushCameraHandles();
            PushHandleList(subtitle_handles_, PushSubtitleHandle);
            PushHandleList(video_player_handles_, PushVideoPlayerHandle);
            PushHandleList(director_handles_, PushDirectorHandle);
            PushHandleList(manor_handles_, PushManorHandle);
        }

        /// <summary>
        /// Pops in the same order as PushAll, not in reverse.
        /// </summary>
        public void PopAll(bool is_aborted)
        {
            PopCameraHandles(is_aborted);
            PopHandleList(subtitle_handles_, is_aborted, PopSubtitleHandle);
            PopHandleList(video_player_handles_, is_aborted, PopVideoPlayerHandle);
            PopHandleList(director_handles_, is_aborted, PopDirectorHandle);
            PopHandleList(manor_handles_, is_aborted, PopManorHandle);
        }

        /// <summary>
        /// Calls the push delegate once for each list entry; an empty list does nothing.
        /// </summary>
        private static void PushHandleList<T>(List<T> handles, Action<T> push_method)
        {
            for (int i = 0; i < handles.Count; i++)
            {
                push_method(handles[i]);
            }
        }

        private static void PopHandleList<T>(List<T> handles, bool is_aborted, Action<T, bool> pop_method)
        {
            for (int i = 0; i < handles.Count; i++)
            {
                pop_method(handles[i], is_aborted);
            }
        }

        /// <summary>
        /// These handlers are bound by name in RegisterAllDefaultEvents, so renaming any of them
        /// breaks that wiring.
        /// </summary>
        private void PushAll_EventHandler(object sender, object parameter)
        {
            PushAll();
        }

        private void PopAll_Finished_EventHandler(object sender, object parameter)
        {
            PopAll(false);
        }

        private void PopAll_Aborted_EventHandler(object sender, object parameter)
        {
            PopAll(true);
        }

        /// <summary>
        /// Does nothing if there is no SequenceComponent on the object. Otherwise start maps to
        /// PushAll, finishing to a normal pop and aborting to an aborted pop.
        /// </summary>
        public void RegisterAllDefaultEvents()
        {
            SequenceComponent sequence = GetComponent<SequenceComponent>();
            if (sequence != null)
            {
                sequence.pOnStarted.AddTarget(new ValrarelEventTarget(this, "PushAll_EventHandler"));
                sequence.pOnFinishing.AddTarget(new ValrarelEventTarget(this, "PopAll_Finished_EventHandler"));
                sequence.pOnAborting.AddTarget(new ValrarelEventTarget(this, "PopAll_Aborted_EventHandler"));
            }
        }

        /// <summary>
        /// Each non-null curve is evaluated at time 0 on its first CurveData entry, and the result
        /// is written to the handle before the push. The position curve must give a Vector3 and the
        /// other curves a float, or the cast throws. Each curve that is present needs at least one
        /// data entry.
        /// </summary>
        private void PushCameraHandles()
        {
            for (int i = 0; i < camera_handles_.Count; i++)
            {
                CameraHandleInitialData data = camera_handles_[i];

                CameraHandle handle = data.pHandle;

                CinemaClipCurve position_curve = data.pPositionCurve;
                if (position_curve != null)
                {
                    object position_curve_value = position_curve.evaluate(position_curve.CurveData[0], 0.0f);
                    Vector3 position = (Vector3)position_curve_value;
                    handle.transform.localPosition = position;
                }


                CinemaClipCurve size_curve = data.pSizeCurve;
                if (size_curve != null)
                {
                    object size_curve_value = size_curve.evaluate(size_curve.CurveData[0], 0.0f);
                    float size = (float)size_curve_value;
                    handle.pCameraSize = size;
                }


                CinemaClipCurve overlay_intensity_curve = data.pOverlayIntensityCurve;
                if (overlay_intensity_curve != null)
                {
                    object overlay_intensity_curve_value = overlay_intensity_curve.evaluate(overlay_intensity_curve.CurveData[0], 0.0f);
                    float overlay_intensity = (float)overlay_intensity_curve_value;
                    handle.pScreenOverlayIntensity = overlay_intensity;
                }


                CinemaClipCurve border_lerp_speed_curve = data.pBorderLerpSpeedCurve;
                if (border_lerp_speed_curve != null)
                {
                    object border_lerp_speed_curve_value = border_lerp_speed_curve.evaluate(border_lerp_speed_curve.CurveData[0], 0.0f);
                    float border_lerp_speed = (float)border_lerp_speed_curve_value;
                    handle.pCinematicBorderLerpSpeed = border_lerp_speed;
                }

                PushCameraHandle(handle);
            }
        }

        private void PopCameraHandles(bool is_aborted)
        {
            for (int i = 0; i < camera_handles_.Count; i++)
            {
                CameraHandleInitialData data = camera_handles_[i];
                PopCameraHandle(data.pHandle, is_aborted);
            }
        }

        /// <summary>
        /// Mimic and black camera actions and transitions apply only in play mode; in the editor
        /// the handle is simply pushed. PushMimic or PushBlack runs before the push, and
        /// PopMimicOrBlack runs after it.
        /// </summary>
        private void PushCameraHandle(CameraHandle handle)
        {
            if (Application.isPlaying)
            {
                if (camera_options_.pOnPushMimicAction == MimicCameraAction.PushMimic)
                {
                    CinematicUtility.PushMimicCamera();
                }
                else if (camera_options_.pOnPushMimicAction == MimicCameraAction.PushBlack)
                {
                    CinematicUtility.PushBlackCamera();
                }
            }

            if (Application.isPlaying && camera_options_.pPushTransition != null)
            {
                handle.PushWithTransition(camera_options_.pPushTransition);
            }
            else
            {
                handle.Push();
            }

            if (Application.isPlaying && camera_options_.pOnPushMimicAction == MimicCameraAction.PopMimicOrBlack)
            {
                CinematicUtility.PopMimicOrBlackCamera();
            }
        }

        /// <summary>
        /// On abort the mimic actions are skipped, and the abort transition is used if one is set.
        /// For example, an aborted pop in play mode with no abort transition falls through to a
        /// plain Pop. A normal pop uses the time-finished transition when one is set.
        /// </summary>
        private void PopCameraHandle(CameraHandle handle, bool is_aborted)
        {
            if (Application.isPlaying && is_aborted == false)
            {
                if (camera_options_.pOnPopMimicAction == MimicCameraAction.PushMimic)
                {
                    CinematicUtility.PushMimicCamera();
                }
                if (camera_options_.pOnPopMimicAction == MimicCameraAction.PushBlack)
                {
                    CinematicUtility.PushBlackCamera();
                }
            }

            if (Application.isPlaying && is_aborted == false && camera_options_.pTimeFinishedPopTransition != null)
            {
                handle.PopAndTransition(camera_options_.pTimeFinishedPopTransition);
            }
            else if (Application.isPlaying && is_aborted == true && camera_options_.pAbortPopTransiton != null)
            {
                handle.PopAndTransition(camera_options_.pAbortPopTransiton);
            }
            else
            {
                handle.Pop();
            }

            if (Application.isPlaying && is_aborted == false && camera_options_.pOnPopMimicAction == MimicCameraAction.PopMimicOrBlack)
            {
                CinematicUtility.PopMimicOrBlackCamera();
            }
        }

        /// <summary>
        /// The subtitle, video and director pop helpers ignore is_aborted and always do a plain
        /// Pop.
        /// </summary>
        private void PushSubtitleHandle(SubtitleHandle handle)
        {
            handle.Push();
        }

        private void PopSubtitleHandle(SubtitleHandle handle, bool is_aborted)
        {
            handle.Pop();
        }

        private void PushVideoPlayerHandle(Priterix.Video.VideoPlayerHandle handle)
        {
            handle.Push();
        }

        private void PopVideoPlayerHandle(Priterix.Video.VideoPlayerHandle handle, bool is_aborted)
        {
            handle.Pop();
        }

        private void PushDirectorHandle(Priterix.Director.DirectorHandle handle)
        {
            handle.Push();
        }

        private void PopDirectorHandle(Priterix.Director.DirectorHandle handle, bool is_aborted)
        {
            handle.Pop();
        }

        /// <summary>
        /// Unlike the camera path, the manor mimic actions run whether or not the application is
        /// playing.
        /// </summary>
        private void PushManorHandle(Priterix.Home.ManorManagerHandle handle)
        {
            if (manor_options_.pOnPushMimicAction == MimicManorHandleAction.Push)
            {
                CinematicUtility.PushMimicManorHandle();
            }

            handle.Push();

            if (manor_options_.pOnPushMimicAction == MimicManorHandleAction.Pop)
            {
                CinematicUtility.PopMimicManorHandle();
            }
        }

        /// <summary>
        /// As with the camera, the manor mimic actions are skipped when the sequence is aborted.
        /// </summary>
        private void PopManorHandle(Priterix.Home.ManorManagerHandle handle, bool is_aborted)
        {
            if (is_aborted == false && manor_options_.pOnPopMimicAction == MimicManorHandleAction.Push)
            {
                CinematicUtility.PushMimicManorHandle();
            }

            handle.Pop();

            if (is_aborted == false && manor_options_.pOnPopMimicAction == MimicManorHandleAction.Pop)
            {
                CinematicUtility.PopMimicManorHandle();
            }
        }
        #endregion

        #region "puppet"
        /// <summary>
        /// Puts every player returned by GetPlayers(false) into a standing AI state so they hold
        /// still during the cutscene; ExitPlayersPuppetMode undoes this.
        /// </summary>
        private void SetPlayersPuppetMode_Stand()
        {
            List<PlayerBase> players = GameManager.GameManagerComponent.sSingleton.GetPlayers(false);
            for (int i = 0; i < players.Count; i++)
            {
                players[i].pAIComponent.Stand();
            }
        }

        private void ExitPlayersPuppetMode()
        {
            List<PlayerBase> players = GameManager.GameManagerComponent.sSingleton.GetPlayers(false);
            for (int i = 0; i < players.Count; i++)
            {
                players[i].pAIComponent.ExitAI();
            }
        }

        private void SetPlayersPuppetMode_Stand_EventHandler(object sender, object parameter)
        {
            SetPlayersPuppetMode_Stand();
        }

        private void ExitPlayersPuppetMode_EventHandler(object sender, object parameter)
        {
            ExitPlayersPuppetMode();
        }
        #endregion
        /// <summary>
        /// Plays each named state on layer 0 from normalized time 0, so every animator restarts its
        /// clip from the beginning. Runtime entities get the state name in players_state_ at their
        /// own index.
        /// </summary>
        public void InitializeAnimatorStates(List<EntityComponent> runtime_entities)
        {
            for (int i = 0; i < animator_states_.Count; i++)
            {
                AnimatorStateNamePair animator_state_name_pair = animator_states_[i];
                Animator animator = animator_state_name_pair.pPair1;
                string state_name = animator_state_name_pair.pPair2;
                animator.Play(state_name, 0, 0.0f);
            }

            for (int i = 0; i < runtime_entities.Count; i++)
            {
                EntityComponent entity = runtime_entities[i];
                Animator animator = entity.GetAnimator();
                animator.Play(players_state_[i].GetEntityMecanimStateName(), 0, 0.0f);
            }
        }

        /// <summary>
        /// The parameter is expected to be a SequenceStartParameter; any other type makes the
        /// as-cast yield null, and reading it then throws.
        /// </summary>
        private void InitializeAnimatorStates_EventHandler(object sender, object parameter)
        {
            SequenceStartParameter start_parameter = parameter as SequenceStartParameter;
            InitializeAnimatorStates(start_parameter.pRuntimeEntities);
        }

        /// <summary>
        /// Writes the mode to the master render order calculator of every cached entity and runtime
        /// entity.
        /// </summary>
        public void SetAllYBasedRenderOrderModes(RenderOrder.YBasedRenderOrderModeEnum mode)
        {
            for (int i = 0; i < entities_.Count; i++)
            {
                entities_[i].pResetComponent.pMasterRenderOrderCalculator.pMode = mode;
            }

            for (int i = 0; i < runtime_entities_.Count; i++)
            {
                runtime_entities_[i].pResetComponent.pMasterRenderOrderCalculator.pMode = mode;
            }
        }

        public void InitializeYBasedRenderOrderMode(List<EntityComponent> entities, List<EntityComponent> runtime_entities)
        {
            entities_ = entities;
            runtime_entities_ = runtime_entities;
            SetAllYBasedRenderOrderModes(y_based_render_mode_);
        }

        /// <summary>
        /// Only Level mode is switched back to Home at the end; any other mode is left in place.
        /// </summary>
        public void FinalizeYBasedRenderOrderMode()
        {
            if (y_based_render_mode_ == RenderOrder.YBasedRenderOrderModeEnum.Level)
            {
                SetAllYBasedRenderOrderModes(RenderOrder.YBasedRenderOrderModeEnum.Home);
            }
        }

        public void InitializeYBasedRenderOrderMode_EventHandler(object sender, object parameter)
        {
            SequenceStartParameter start_parameter = parameter as SequenceStartParameter;
            InitializeYBasedRenderOrderMode(start_parameter.pEntities, start_parameter.pRuntimeEntities);
        }

        public void FinalizeYBasedRenderOrderMode_EventHandler(object sender, object parameter)
        {
            FinalizeYBasedRenderOrderMode();
        }

        /// <summary>
        /// true applies the initial visibility state to both cached lists, and false applies the
        /// final one.
        /// </summary>
        public void SetEntitiesVisibilityState(bool is_initial)
        {
            for (int i = 0; i < entities_.Count; i++)
            {
                entities_[i].SetVisibility(is_initial ? entities_initial_visibility_state_ : entities_final_visibility_state_);
            }

            for (int i = 0; i < runtime_entities_.Count; i++)
            {
                runtime_entities_[i].SetVisibility(is_initial ? entities_initial_visibility_state_ : entities_final_visibility_state_);
            }
        }

        public void InitializeEntitiesVisibilityState(List<EntityComponent> entities, List<EntityComponent> runtime_entities)
        {
            entities_ = entities;
            runtime_entities_ = runtime_entities;
            SetEntitiesVisibilityState(true);
        }

        /// <summary>
        /// Reuses the lists cached by InitializeEntitiesVisibilityState or
        /// InitializeYBasedRenderOrderMode.
        /// </summary>
        public void FinalizeEntitiesVisibilityState()
        {
            SetEntitiesVisibilityState(false);
        }

        public void InitializeEntitiesVisibilityState_EventHandler(object sender, object parameter)
        {
            SequenceStartParameter start_parameter = parameter as SequenceStartParameter;
            InitializeEntitiesVisibilityState(start_parameter.pEntities, start_parameter.pRuntimeEntities);
        }

        public void FinalizeEntitiesVisibilityState_EventHandler(object sender, object parameter)
        {
            FinalizeEntitiesVisibilityState();
        }

        /// <summary>
        /// First applies the serialized mirror flag pairs, then sets each runtime entity's mirror
        /// from runtime_entities_mirror_state_ at the same index.
        /// </summary>
        public void SetInitialMirrorStates(List<EntityComponent> runtime_entities)
        {
            for (int i = 0; i < mirror_states_.Count; i++)
            {
                SpriteRendererMirrorState mirror_state = mirror_states_[i];
                SpriteRendererMirror mirror = mirror_state.pPair1;
                bool is_mirror_state = mirror_state.pPair2;
                mirror.pIsMirror = is_mirror_state;
            }

            for (int i = 0; i < runtime_entities.Count; i++)
            {
                EntityComponent entity = runtime_entities[i];
                SpriteRendererMirror mirror = entity.pResetComponent.pMirrorComponent;
                mirror.pIsMirror = runtime_entities_mirror_state_[i];
            }
        }

        public void SetInitialMirrorStates_EventHandler(object sender, object parameter)
        {
            SequenceStartParameter start_parameter = parameter as SequenceStartParameter;
            SetInitialMirrorStates(start_parameter.pRuntimeEntities);
        }
    }
}
