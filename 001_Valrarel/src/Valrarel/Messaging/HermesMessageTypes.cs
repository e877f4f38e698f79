/*
 * Receiver contract for Hermes messages, and the callback that carries a receiver's results.
 */
using UnityEngine;

namespace Valrarel.Messaging
{
    public interface IHermesMessageReciever
    {
        void HermesMessageRecieved(HermesMessage message);
    }

    public delegate void MessageAnswerDelegate(IHermesMessageReciever reciever, object[] results);
}
