/*
 * Turns an outgoing message into an action. A plain message is dispatched at once, and a game
 * message is first wrapped in a SequenceMessage. A selection request first registers the expected
 * reply. Then an AI player answers on the spot, or the request goes to a human. With
 * waitForResponse set, the thread blocks while the reply is pending.
 */
using System.Collections;
using System.Collections.Generic;
using Canis.entities;
using Canis.json.events;
using Canis.messages;
using Canis.messages.sequence;
using Networking.selection.messages;

namespace Canis.actions
{
	/// <summary>Delivers messages in a local match: requests to humans go out and wait, AI players answer at once.</summary>
	public class DefaultMessageActionFactory : IMessageActionFactory
	{
		public Action Create(NetworkMessageEvent message, Match m, PlayerEntity player, bool waitForResponse)
			=> new DefaultMessageAction(message, m, player, waitForResponse);

		class DefaultMessageAction : Action
		{
			readonly NetworkMessageEvent message;
			readonly PlayerEntity player;
			readonly bool waitForResponse;

			public DefaultMessageAction(NetworkMessageEvent message, Match m, PlayerEntity player, bool waitForResponse) : base(m)
			{
				this.message = message;
				this.player = player;
				this.waitForResponse = waitForResponse;
			}

			public override IEnumerable<Action> execute()
			{
				// Stamps every game message with this match's id before it goes out.
				if (message is GameMessage gameMessage)
					gameMessage.GameID = Match.GameID;
				if (!(message is SelectionMessage selection))
				{
					Match.DispatchMessage(player?.AccountID, message is GameMessage g ? new SequenceMessage(null, g) : message);
					yield break;
				}
				// A counter of 0 means none was assigned, so the next one is taken here.
				if (selection.Counter == 0)
					selection.Counter = Match.GetNextSelectionCounter();
				// Registers the reply before the AI answers below, so an answer given at once is
				// already expected.
				yield return new ParallelResponseAction(player, selection.Counter, Match);
				yield return Match.PreProcessPlayerChoiceWithPlayer(selection, player);
				// Needs a player: a selection sent with a null player fails here.
				if (player.IsAI)
				{
					Match.ReseedRandom();
					yield return Match.GetPreAIDecisionAction(selection);
					yield return player.GetPlayerPreAIDecisionAction(selection);
					// Stepped to its end here without yielding, so the choice is made inside this
					// step; anything it yields is not run on the thread.
					IEnumerator choice = player.SelectFrom(selection, Match);
					while (choice.MoveNext()) { }
				}
				else
					Match.DispatchMessage(player.AccountID, new SequenceMessage(null, selection));
				// Yielding null blocks the thread; each time it runs again, it checks once more
				// whether the reply is still pending.
				if (waitForResponse)
					while (Match.HasPendingResponse(selection.Counter))
						yield return null;
			}
		}
	}
}
