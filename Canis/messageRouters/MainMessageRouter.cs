using System.Collections.Generic;
using Canis.actions;
using Canis.utils.ids;
using Networking.selection.messages.outgoing;

namespace Canis.messageRouters
{
	/// <summary>Treats a message no subrouter takes as the reply to the request with its counter. A replay or a remote match
	/// (any message-action factory but the default one) routes reply after reply, so each resumes the thread that waits on
	/// it at once; in a local match the host steps that thread after the Write, as the client did in its next frame.</summary>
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
			if (!(ActionDecorators.MessageActionFactory is DefaultMessageActionFactory))
				thread?.Run();
			return true;
		}
	}
}
