/*
 * Pushes its configured event to the tutorial state machine when invoked, ignoring the sender and
 * parameter.
 */
using UnityEngine;
using Valrarel.Data;
using Priterix.Stat;

namespace Priterix.Tutorial
{
    public class TutorialSignComponent : MonoBehaviour
    {
        [SerializeField]
        TutorialHFSMProjectSettings_EventsEnum event_;

        public void PushEventToTutorialHFSM(object sender, object parameter)
        {
            TutorialManager.sSingleton.pHFSM.PushEvent((int)event_, this);
        }
    }
}
