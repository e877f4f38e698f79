/*
 * Shows a full-screen image over its canvas for a set time, then fades it out and hands control
 * back. BackerScreenShow enables the canvas, fades the image in over two seconds, pauses music and
 * SFX, and stores the start time, visible time and callback. Update waits for the visible time to
 * pass, starts the fade-out once, and after fade_out_time_ disables the canvas, resumes audio and
 * invokes the callback. Awake must run before a show, since it fetches the canvas.
 */
using UnityEngine;
using UnityEngine.UI;
using Priterix.Sound;

namespace Priterix.UI
{
    public class BackersScreen : MonoBehaviour
    {
        private OnHide OnHideCallBack;
        public delegate void OnHide();

        public static BackersScreen sSingleton;
        /// <summary>
        /// Only fade_out_time_ has an initializer; its 0.3 seconds is both the fade duration and
        /// the wait before the canvas is disabled.
        /// </summary>
        private float visible_time_, fade_out_time_ = 0.3f;

        [SerializeField]
        private Image image_;

        private Canvas canvas_;

        private bool is_hide_;
        private float start_time_, hide_start_time_;

        private void Awake()
        {
            sSingleton = this;
            canvas_ = GetComponent<Canvas>();
            // Starts fully transparent so the first show fades in from zero.
            image_.canvasRenderer.SetAlpha(0);
            // Marked hidden, so a hide request before any show does nothing.
            is_hide_ = true;
        }

        public void BackerScreenShow(float visible_time, OnHide on_hide )
        {
            is_hide_ = false;
            canvas_.enabled = true;
            image_.CrossFadeAlpha(1, 2, true);
            start_time_ = Time.pGame.pTime;
            visible_time_ = visible_time;
            OnHideCallBack = on_hide;
            SFXManagerComponent.sSingleton.FMODEvent_OnEnterPauseMusicAndSFX();
        }

        // Update is called once per frame
        void Update()
        {
            // Gating on canvas_.enabled means the callback runs once: after the canvas is
            // disabled, this block is skipped.
            if ( canvas_.enabled && Time.pGame.pTime - start_time_ >= visible_time_ )
            {

                // Called every frame past the visible time, but is_hide_ lets only the first call
                // record hide_start_time_. For example, with visible_time 5 shown at 10, the fade
                // starts at 15 and the canvas turns off at 15.3.
                BackerScreenHide();

                if (Time.pGame.pTime - hide_start_time_ >= fade_out_time_)
                {
                    canvas_.enabled = false;
                    SFXManagerComponent.sSingleton.FMODEvent_OnExitPauseMusicAndSFX();
                    OnHideCallBack();
                }
            }
        }

        public void BackerScreenHide()
        {

            // Guards against restarting the fade, which would push hide_start_time_ forward each
            // frame.
            if (!is_hide_)
            {
                hide_start_time_ = Time.pGame.pTime;
                image_.CrossFadeAlpha(0, fade_out_time_, true);
                is_hide_ = true;
            }
            else {
                return;
            }

        }
    }
}
