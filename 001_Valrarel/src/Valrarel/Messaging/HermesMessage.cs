/*
 * Message addressed to a receiver by name, carrying arbitrary contents. The receiver can store a
 * single result with SetResult, or reply through Answer, which raises OnAnswer for subscribers.
 */
using System.Text;

namespace Valrarel.Messaging
{
	public class HermesMessage
	{
		public event MessageAnswerDelegate OnAnswer;

		public HermesMessage(string reciever_name, params object[] contents)
		{
			pRecieverName = reciever_name;
			pContents = contents;
		}

		public string pRecieverName { get; private set; }
		public object[] pContents { get; private set; }
		public object pResult { get; private set; }
		public bool pHaveResult { get; private set; }

		public void SetResult(object result)
		{
			pResult = result;
			pHaveResult = true;
		}

		public void Answer(IHermesMessageReciever reciever, params object[] results)
		{
			// With no subscribers, Answer does nothing.
			if(OnAnswer != null)
			{
				OnAnswer(reciever, results);
			}
		}

		public override string ToString ()
		{
			var stb = new StringBuilder();
			stb.Append("{ [ TO: ");
			stb.Append(pRecieverName);
			stb.Append("] ");
			// For receiver "hud" with contents 1 and "x", this produces "{ [ TO: hud] 1, x }".
			for(int i = 0; i < pContents.Length; ++i)
			{
				if(i > 0)
				{
					stb.Append(", ");
				}
				stb.Append(pContents[i]);
			}
			stb.Append(" }");
			return stb.ToString();
		}
	}
}
