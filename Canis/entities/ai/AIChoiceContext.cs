using Canis.context;
using Networking.selection.messages;

namespace Canis.entities.ai
{
	/// <summary>What an AI decides with: the match (write the reply to it), the request, and the chooser's context.</summary>
	public class AIChoiceContext
	{
		public Match match;
		public SelectionMessage selection;
		public Context offlineContext;

		public AIChoiceContext(Match match, SelectionMessage selection)
		{
			this.match = match;
			this.selection = selection;
			offlineContext = new Context(match.MessageRouter?.GetPlayerEntityForCounter(selection.Counter));
		}
	}
}
