using System.Collections.Generic;
using Canis.entities;
using Canis.utils.ids;

namespace Canis.messageRouters
{
	/// <summary>Takes the messages players write to the match, by name; a name with a subrouter goes to it.</summary>
	public class MessageRouter
	{
		protected Match match;
		readonly Dictionary<string, MessageRouter> subrouters = new Dictionary<string, MessageRouter>();

		public MessageRouter(Match match)
		{
			this.match = match;
		}

		public bool Handle(object response, string name, AccountID accountID)
			=> name != null && subrouters.TryGetValue(name, out MessageRouter r) ? r.Handle(response, name, accountID) : handle(response, name, accountID);

		protected virtual bool handle(object response, string name, AccountID accountID = null) => false;

		public void InstallSubrouter(string name, MessageRouter router) => subrouters[name] = router;

		/// <summary>The player a request with this counter was sent to.</summary>
		public PlayerEntity GetPlayerEntityForCounter(int counter) => match.PlayerForCounter(counter);
	}
}
