/*
 * Pushes ESCAPE to the tutorial state machine on the frame player 0's primary attack button is
 * first pressed, closing this attack popup state.
 */
using UnityEngine;
using Priterix.UI;
using Priterix.InputHandling;

namespace Priterix.Tutorial
{
    public class TutorialAttackPopupState : TutorialPopupState
    {
        protected override void Update()
        {
            if (InputFoundationComponent.sSingleton.GetCharacterPack(0).GetButton(CharacterControlButton.PrimaryAttack).pJustPressed)
            {
                PushEvent((int)TutorialHFSMProjectSettings_EventsEnum.ESCAPE, this);
            }
        }
    }
}
