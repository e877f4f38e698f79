/*
 * Drives the screen colour effect while Linda's focus fills and empties. OnAcquired_EventHandler
 * subscribes to the FocusComponent's filled and emptied events, which move a state machine:
 * Normal, then EnteringFocus, then Focus, then EnteringNormal, then Normal again. During each
 * transition, Update ramps the shader float "desaturation_level_" on two material sets. Entering
 * focus saves each saturate material's "light_" value and sets it to 0 when the ramp ends;
 * returning to normal restores the saved values. OnRelease_EventHandler, also called from
 * OnDestroy, unsubscribes and snaps the materials back when the effect is active.
 */
using System;
using UnityEngine;

namespace Priterix.Player
{
    /// <summary>
    /// This component implements all the visual effects of Linda when she is in focus mode.
    /// </summary>
    public class LindaFocusVisualComponent : MonoBehaviour {

        [SerializeField]
        PlayerBase player_base_;

        FocusComponent focus_component_;

        /// <summary>
        /// The durations are measured in the player's timescale clock. The desaturate materials
        /// ramp towards 0.7 and the saturate materials towards -0.2.
        /// </summary>
        [SerializeField]
        float entering_focus_duration_ = 0.7f,
            entering_normal_duration_ = 0.7f,
            desaturate_intensity_ = 0.7f,
            saturate_intensity_ = -0.2f;

        [SerializeField]
        AnimationCurve camera_size_curve_;

        [SerializeField]
        bool camera_pulse_ = true;

        [SerializeField]
        Material[] desaturate_materials_;

        [SerializeField]
        Material[] saturate_materials_;

        /// <summary>
        /// Saved "light_" values, captured only when focus begins from Normal and restored when
        /// Normal is reached again.
        /// </summary>
        float[] saturated_normal_lighting_;
        
        private const String kNoFinishEffectAnimation = "Focus vfx - normal animation";
        private const String kFinishEffectAnimation = "Focus vfx - active animation";

        [SerializeField]
        Animator animator_;

        [SerializeField]
        SpriteRenderer sprite_renderer_;

        [SerializeField]
        PlayerFMODEventHandler player_fmod_event_handler_;

        [SerializeField]
        Priterix.TimeScale.TimeScaleHandle time_handle_;

        enum FocusEffectState{
            Normal,
            EnteringFocus,
            Focus,
            EnteringNormal
        }

        /// <summary>
        /// The state starts as Normal, the enum's first value.
        /// </summary>
        FocusEffectState state_;

        float transition_start_time_;
        float focus_state_start_time_;

        /// <summary>
        /// Must run before focus events can drive the effect; until then the state stays Normal.
        /// </summary>
        public void OnAcquired_EventHandler(System.Object sender, System.Object parameters) {
            focus_component_ = player_base_.GetComponent<FocusComponent>();

            focus_component_.OnFocusFilledEvent += SetStateEnteringFocus;
            focus_component_.OnFocusEmptiedEvent += SetStateEnteringNormal;
        }

        void Update() {
            switch(state_) {
                case FocusEffectState.EnteringFocus:
                    EnteringFocusTransition();
                    break;

                case FocusEffectState.EnteringNormal:
                    EnteringNormalTransition();
                    break;

                case FocusEffectState.Focus:
                    FocusState();
                    break;
            }

        }

        /// <summary>
        /// Both sets write the same shader property, each with its own level.
        /// </summary>
        void SetSaturationLevels(float current_desaturation, float current_saturation) {

            for(int i = 0; i < desaturate_materials_.Length; i++) {
                desaturate_materials_[i].SetFloat("desaturation_level_", current_desaturation);
            }

            for(int i = 0; i < saturate_materials_.Length; i++) {
                saturate_materials_[i].SetFloat("desaturation_level_", current_saturation);
            }

        }

        void SetStateEnteringFocus() {

            // From Normal, the original light values are captured and the timer starts. From
            // EnteringNormal, only the timer restarts and the first capture is kept, and the ramp
            // begins again from zero. From Focus or EnteringFocus, the timer is left alone.
            if(state_ == FocusEffectState.Normal) {
                ShowCooldownEffect();
                transition_start_time_ = Time.pPlayer.pTime;

                saturated_normal_lighting_ = new float[saturate_materials_.Length];

                for(int i = 0; i < saturate_materials_.Length; i++) {
                    saturated_normal_lighting_[i] = saturate_materials_[i].GetFloat("light_");
                }
            }
            else if(state_ == FocusEffectState.EnteringNormal) {
                transition_start_time_ = Time.pPlayer.pTime;
            }

            state_ = FocusEffectState.EnteringFocus;
        }

        void SetStateEnteringNormal() {

            // Ignored when already Normal or EnteringNormal. The camera size is reset only in game
            // mode.
            if(state_ == FocusEffectState.Focus || state_ == FocusEffectState.EnteringFocus) {
                transition_start_time_ = Time.pPlayer.pTime;
                state_ = FocusEffectState.EnteringNormal;
                
                if(GameManager.GameManagerComponent.sSingleton.pMode == GameManager.GameModeEnum.GameMode) {
                    LevelGeneration.LevelCameraManager.sSingleton.SetModifySize(1f);
                }
            }

        }

        void EnteringFocusTransition() {

            float current_time = Time.pPlayer.pTime - transition_start_time_;

            // When the time runs out, the final levels are set exactly, so the end state does not
            // depend on the last frame's t.
            if(current_time > entering_focus_duration_) {

                for(int i = 0; i < saturate_materials_.Length; i++) {
                    saturate_materials_[i].SetFloat("light_", 0);
                }

                SetSaturationLevels(desaturate_intensity_, saturate_intensity_);

                state_ = FocusEffectState.Focus;

            }

            else {
                // A linear ramp from 0. With a duration of 0.7, after 0.35 s t is 0.5, giving 0.35
                // for desaturation and -0.1 for saturation.
                float t = (float)current_time / entering_focus_duration_;

                float intensity_step_1 = t * desaturate_intensity_;
                float intensity_step_2 = t * saturate_intensity_;

                SetSaturationLevels(intensity_step_1, intensity_step_2);

            }

        }

        void EnteringNormalTransition() {

            float current_time = Time.pPlayer.pTime - transition_start_time_;

            if(current_time > entering_normal_duration_) {

                // Restores the light values saved when focus started from Normal.
                for(int i = 0; i < saturate_materials_.Length; i++) {
                    saturate_materials_[i].SetFloat("light_", saturated_normal_lighting_[i]);
                }

                SetSaturationLevels(0, 0);

                state_ = FocusEffectState.Normal;
            }

            else {

                float t = (float)current_time / entering_normal_duration_;

                // A reverse ramp back to 0. At t = 0.5 the levels are 0.35 and -0.1 again.
                float intensity_step_1 = Mathf.Lerp(desaturate_intensity_, 0, t);
                float intensity_step_2 = Mathf.Lerp(saturate_intensity_, 0, t);

                SetSaturationLevels(intensity_step_1, intensity_step_2);

            }

        }

        void OnDestroy() {
            OnRelease_EventHandler(null, null);
        }

        public void OnRelease_EventHandler(System.Object sender, System.Object parameters) {

            // The null check covers a release or destroy that happens before
            // OnAcquired_EventHandler ever ran.
            if(focus_component_ != null) {
                focus_component_.OnFocusFilledEvent -= SetStateEnteringFocus;
                focus_component_.OnFocusEmptiedEvent -= SetStateEnteringNormal;
            }

            // The only way out of Normal is SetStateEnteringFocus from Normal, which fills
            // saturated_normal_lighting_, so the saved array exists whenever this branch runs.
            if(state_ != FocusEffectState.Normal) {

                for(int i = 0; i < desaturate_materials_.Length; i++) {
                    desaturate_materials_[i].SetFloat("desaturation_level_", 0);
                }

                for(int i = 0; i < saturate_materials_.Length; i++) {
                    saturate_materials_[i].SetFloat("desaturation_level_", 0);
                    saturate_materials_[i].SetFloat("light_", saturated_normal_lighting_[i]);
                }

            }

            // Forcing Normal means the next fill event captures fresh light values.
            state_ = FocusEffectState.Normal;
        }

        /// <summary>
        /// This method is called by Update when the state of the entity is set to Focus.
        /// </summary>
        public void FocusState() {
        }
        
        private void ShowCooldownEffect() {
            // Plays the active focus animation and its activation sound. FinishEffectAnimationEnd
            // later switches back to the normal animation.
            animator_.Play(kFinishEffectAnimation);
            player_fmod_event_handler_.FMODEvent_Player02_FocusActivate();
        }
        
        public void FinishEffectAnimationEnd() {
            animator_.Play(kNoFinishEffectAnimation);
        }
        
        
         /// <summary>
         /// A Perlin-noise camera shake, triggered from the focus animation.
         /// </summary>
         public void ShakeAnimationEvent() {
            CameraManager.CameraShakeComponent.sSingleton.HeavyAttackShake(
                CameraManager.CameraShakeTypeEnum.Perlin,
                0.4f,
                0.1f,
                3.0f
            );
        }
        
        
        
        /// <summary>
        /// Pushes the time-scale handle. Nothing in this component pops it.
        /// </summary>
        public void ShrinkTimeAnimationEvent() {
            time_handle_.Push();
        }

    }
}
