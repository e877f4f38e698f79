using ZenraRen;
using Priterix.InputHandling;

namespace Priterix.Tutorial
{
    /// <summary>
    /// A class that controls the tutorial move popup behavior.
    /// </summary>
    public class TutorialMovePopupState : TutorialPopupState
    {
        /// <summary>
        /// Update behavior while this state is active.
        /// </summary>
        protected override void Update()
        {
            if (InputFoundationComponent.sSingleton.GetCharacterPack(0).pMovement.pActive)
            {
                PushEvent((int)TutorialHFSMProjectSettings_EventsEnum.ESCAPE, this);
            }
        }
    }
}
