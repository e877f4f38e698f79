/*
 * Sends its inspector-set message code to the narration manager singleton, either directly or from
 * an event callback whose arguments it ignores.
 */
using UnityEngine;
using Priterix.Narrative;

namespace Priterix
{
    public class QuestMessageDeliverComponent : MonoBehaviour
    {
        [SerializeField] int message_code_;

        public void Deliver()
        {
            NarrationManagerComponent.sSingleton.DeliverMessage(message_code_);
        }

        public void Deliver_EventHandler(object sender, object paremeter)
        {
            Deliver();
        }
    }
}
