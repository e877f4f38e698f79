using ZenraRen;
using Priterix.InputHandling;

namespace Priterix.Tutorial
{
    /// <summary>
    /// A class that controls the tutorial shield popup behavior.
    /// </summary>
    public class TutorialShieldPopupState : TutorialPopupState
    {
        /// <summary>
        /// Update behavior while this state is active.
        /// </summary>
        protected override void Update()
        {
            if (InputFoundationComponent.sSingleton.GetCharacterPack(0).GetButton(CharacterControlButton.Ability).pJustPressed)
            {
                PushEvent((int)TutorialHFSMProjectSettings_EventsEnum.ESCAPE, this);
            }
        }
    }
}
