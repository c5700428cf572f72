using Canis.messages;
using Canis.utils.ids;
using Networking.selection.messages.outgoing;

namespace dwd.core.match.messages.outgoing
{
	/// <summary>The reply to a CustomChoiceRequired (the button's index) or an IntChoiceRequired (the number).</summary>
	public class GameCustomChoice : GameMessage, ISelectionCounter
	{
		public int choice;
		public int counter;

		public GameCustomChoice() { }

		public GameCustomChoice(GameID gameID, int choice, int counter)
		{
			GameID = gameID;
			this.choice = choice;
			this.counter = counter;
		}

		public int GetCounter() => counter;
	}
}
