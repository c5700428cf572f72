using System.Collections.Generic;
using Canis.utils.ids;
using Networking.selection.messages.outgoing;

namespace Canis.messageRouters
{
	/// <summary>Treats a message no subrouter takes as the reply to the request with its counter, and resumes the thread that waits on it.</summary>
	public class MainMessageRouter : MessageRouter
	{
		public MainMessageRouter(Match match) : base(match) { }

		protected override bool handle(object response, string name, AccountID accountID = null)
		{
			int? counter = response switch
			{
				ISelectionCounter s => s.GetCounter(),
				IDictionary<string, object> d when d.TryGetValue("counter", out object c) => System.Convert.ToInt32(c),
				_ => null,
			};
			if (counter == null || !match.ReceiveResponse(counter.Value, response, out MatchThread thread))
				return false;
			thread?.Run();
			return true;
		}
	}
}
