using ZenraRen;
using UnityEngine;
using Priterix.InputHandling;
using Priterix.UI;

namespace Priterix.Tutorial
{
    /// <summary>
    /// A class that controls the tutorial popup behavior.
    /// </summary>
    public class TutorialPopupState : State
    {
        /// <summary>
        /// The text to display if the input mode is keyboard.
        /// </summary>
        [ExposeField("[Multiline]")]
        private string keyboard_text_;
        /// <summary>
        /// The sprite to display if the input mode is keyboard.
        /// </summary>
        [ExposeField]
        private Sprite keyboard_sprite_;
        /// <summary>
        /// The text to display if the input mode is joystick.
        /// </summary>
        [ExposeField("[Multiline]")]
        private string joystick_text_;
        /// <summary>
        /// The sprite to display if the input mode is joystick.
        /// </summary>
        [ExposeField]
        private Sprite joystick_sprite_;
        
        /// <summary>
        /// Called when the state is activated.
        /// </summary>
        /// <param name="event_code">HFSM code for this event.</param>
        /// <param name="sender">Object that triggered the event.</param>
        /// <param name="event_parameters">Parameters passed along with the event.</param>
        protected override void Enter(int event_code, object sender, params object[] event_parameters)
        {
            base.Enter(event_code, sender, event_parameters);
            CharacterInputMappingPack pack = InputFoundationComponent.sSingleton.GetCharacterPack(0);
            var sprite = pack.pJoystickMode ? joystick_sprite_ : keyboard_sprite_;
            var text = pack.pJoystickMode ? joystick_text_ : keyboard_text_;
            TutorialPopupWindowComponent.sSingleton.ShowMenu(text, sprite, false);
        }
        /// <summary>
        /// Called right before exiting this state.
        /// </summary>
        /// <param name="event_code">HFSM code for this event.</param>
        /// <param name="sender">Object that triggered the event.</param>
        /// <param name="event_parameters">Parameters passed along with the event.</param>
        protected override void Exit(int event_code, object sender, params object[] event_parameters)
        {
            base.Exit(event_code, sender, event_parameters);
            TutorialPopupWindowComponent.sSingleton.HideMenu();
        }
    }
}
