/*
 * Shows the shared tooltip after the pointer rests on this object. Entering records the game time
 * and waits time_to_raise_ seconds, after which Update converts the transform to a screen point
 * with pCamera and calls Show. Leaving hides it, and so does running past duration_. The deadline
 * is counted from the moment the pointer entered. For example, entering at t=10 with the defaults
 * shows the tooltip after t=11.7 and hides it after t=130.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Priterix.UI
{
    public class TooltipRaiserComponent : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
#pragma warning disable 0649 //the private fields assigned via the editor script.
        [SerializeField]
        private float time_to_raise_ = 1.7f;
        [SerializeField]
        private float duration_ = 120.0f;
        [SerializeField]
        private String text_;
#pragma warning restore 0649
        private State state_;
        private float marker_time_;

        public String pText { get { return text_; } set { text_ = value; } }
        public Camera pCamera { get; set; }

        public void OnPointerEnter(PointerEventData eventData)
        {
            StartCounter();
        }

        public void StartCounter()
        {
            state_ = State.WaitingToRaise;
            marker_time_ = Time.pGame.pTime;
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            CancelLaunch();
        }

        /// <summary>
        /// Hide runs only if the tooltip is up, so leaving while still waiting doesn't touch the
        /// shared tooltip.
        /// </summary>
        public void CancelLaunch()
        {
            if (state_ == State.Up)
            {
                TooltipComponent.sSingleton.Hide();
            }
            state_ = State.Idle;
        }

        private void Update()
        {
            switch (state_)
            {
                case State.Up:
                    if (Time.pGame.pTime > marker_time_ + duration_)
                    {
                        CancelLaunch();
                    }
                    break;
                case State.WaitingToRaise:
                    if (Time.pGame.pTime > marker_time_ + time_to_raise_)
                    {
                        Launch();
                    }
                    break;
            }
        }

        private void Launch()
        {
            // marker_time_ isn't reset here, so the display duration counts from when the pointer
            // entered.
            state_ = State.Up;
            Vector2 screen_point = RectTransformUtility.WorldToScreenPoint(pCamera, transform.position);
            TooltipComponent.sSingleton.Show(text_, screen_point);
        }

        private enum State
        {
            Idle,
            WaitingToRaise,
            Up,
        }
    }
}
