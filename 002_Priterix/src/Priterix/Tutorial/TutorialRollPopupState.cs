using ZenraRen;
using Priterix.InputHandling;

namespace Priterix.Tutorial
{
    /// <summary>
    /// A class that controls the tutorial roll popup behavior.
    /// </summary>
    public class TutorialRollPopupState : TutorialPopupState
    {
        /// <summary>
        /// Update behavior while this state is active.
        /// </summary>
        protected override void Update()
        {
            if (InputFoundationComponent.sSingleton.GetCharacterPack(0).GetButton(CharacterControlButton.Roll).pJustPressed)
            {
                PushEvent((int)TutorialHFSMProjectSettings_EventsEnum.ESCAPE, this);
            }
        }
    }
}
