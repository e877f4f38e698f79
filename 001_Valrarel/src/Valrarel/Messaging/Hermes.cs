/*
 * Routes HermesMessage objects by receiver name to registered IHermesMessageReciever instances. A
 * message for a name with no registered box is queued in messages_ and handed over once a box
 * registers under that name. Registering an existing name replaces its receiver, and unregistering
 * requires the same receiver instance. Awake creates the containers and sets the singleton, so it
 * must run before any other call; show_log_ only controls logging.
 */
using UnityEngine;
using System.Collections.Generic;
using Valrarel.Utilities;
using System.Text;

namespace Valrarel.Messaging
{
	public class Hermes : MonoBehaviour
	{
		public static Hermes sSingleton {get; private set;}

		/// <summary>
		/// Messages still waiting for their receiver, in arrival order.
		/// </summary>
		List<HermesMessage> messages_;
		Dictionary<string, IHermesMessageReciever> message_boxes_;

		[SerializeField]
		bool show_log_;
		void Awake()
		{
			messages_ = new List<HermesMessage>();
			message_boxes_ = new Dictionary<string, IHermesMessageReciever>();
			sSingleton = this;
		}

		public void RegisterMessageBox(string reciever_name, IHermesMessageReciever reciever)
		{
			if(message_boxes_.ContainsKey(reciever_name))
			{
				// Replaces the receiver silently; the old receiver gets no notice and keeps no
				// messages.
				message_boxes_[reciever_name] = reciever;
				if(show_log_)
				{
					var stb = new StringBuilder();
					stb.Append("'");
					stb.Append(reciever_name);
					stb.Append("' messagebox reciever changed!");
					LogUtility.Log("Hermes", stb.ToString(), LogTypeEnum.Log);
				}
			}
			else
			{
				message_boxes_.Add(reciever_name, reciever);
				if(show_log_)
				{
					var stb = new StringBuilder();
					stb.Append("Registering '");
					stb.Append(reciever_name);
					stb.Append("' messagebox done!");
					LogUtility.Log("Hermes", stb.ToString(), LogTypeEnum.Log);
				}
			}

			// Pending messages for this name are taken out of the queue and delivered in arrival
			// order. For example, two messages sent to "hud" before it registered are both
			// delivered here.
			var messages = FindAllMessges(reciever_name);
			for(int i = 0; i < messages.Count; ++i)
			{
				Deliver(reciever, messages[i]);
			}
		}

		public void UnRegisterMessageBox(string reciever_name, IHermesMessageReciever reciever)
		{
			if(message_boxes_.ContainsKey(reciever_name))
			{
				// Reference comparison, so a receiver that has been replaced cannot remove its
				// successor's box.
				if(message_boxes_[reciever_name] == reciever)
				{
					message_boxes_.Remove(reciever_name);
					if(show_log_)
					{
						var stb = new StringBuilder();
						stb.Append("UnRegistering '");
						stb.Append(reciever_name);
						stb.Append("' messagebox done!");
						LogUtility.Log("Hermes", stb.ToString(), LogTypeEnum.Log);
					}
				}
				else
				{
					if(show_log_)
					{
						var stb = new StringBuilder();
						stb.Append("UnRegistering '");
						stb.Append(reciever_name);
						stb.Append("' message box failed because reciever doesn't match!");
						LogUtility.Log("Hermes", stb.ToString(), LogTypeEnum.Error);
					}
				}
			}
			else
			{
				if(show_log_)
				{
					var stb = new StringBuilder();
					stb.Append("UnRegistering '");
					stb.Append(reciever_name);
					stb.Append("' message box failed because it doesn't exist!");
					LogUtility.Log("Hermes", stb.ToString(), LogTypeEnum.Error);
				}
			}
		}

		public void DeliverMessage(HermesMessage message)
		{
			IHermesMessageReciever reciever;
			if(message_boxes_.TryGetValue(message.pRecieverName, out reciever))
			{
				Deliver(reciever, message);
			}
			else
			{
				// Queued with no limit until a box registers under the matching name.
				messages_.Add(message);
			}
		}

		List<HermesMessage> FindAllMessges (string reciever_name)
		{
			// HermesMessage does not override Equals, so each Remove below takes out exactly the
			// instance that was found.
			var found = messages_.FindAll((HermesMessage message)=>
			                              {return message.pRecieverName == reciever_name;});
			
			for(int i = 0; i < found.Count; ++i)
			{
				messages_.Remove(found[i]);
			}
			return found;
		}

		void Deliver (IHermesMessageReciever reciever, HermesMessage message)
		{
			if(show_log_)
			{
				var stb = new StringBuilder();
				stb.Append(message);
				stb.Append(" delivered.");
				LogUtility.Log("Hermes", stb.ToString(), LogTypeEnum.Log);
			}
			// Delivery is synchronous: the receiver runs before this method returns.
			reciever.HermesMessageRecieved(message);
		}
	}
}
