/*
 * Turns network messages into actions that send nothing: for a selection, the action gives it a
 * counter if needed and waits for the response to that counter, and other messages yield no
 * actions. The factory instead returns the sending AsmodeeMessageAction for a selection when the
 * match is an IronMatch whose server match is set and not applying previous actions.
 */
using System.Collections.Generic;
using Canis;
using Canis.actions;
using Canis.entities;
using Canis.events;
using Canis.json.events;
using IronCanis.match;
using Networking.selection.messages;

namespace IronCanis.actions
{
    public class ReconnectMessageAction : Action
    {
        private readonly NetworkMessageEvent message;
        private readonly PlayerEntity player;
        public ReconnectMessageAction(NetworkMessageEvent message, Match m, PlayerEntity player = null, bool waitForResponse = true) : base(m)
        {
            this.message = message;
            this.player = player;
        }


        public override IEnumerable<Action> execute()
        {
            if (message is SelectionMessage selectionMessage)
            {
                if (selectionMessage.Counter == 0)
                {
                    selectionMessage.Counter = Match.GetNextSelectionCounter();
                }
                yield return new ParallelResponseAction(player, selectionMessage.Counter, Match);
                while (Match.HasPendingResponse(selectionMessage.Counter)) yield return null;
            }
        }
    }
    public class ReconnectMessageActionFactory : IMessageActionFactory
    {
        public Action Create(NetworkMessageEvent message, Match m, PlayerEntity player, bool waitForResponse)
        {
            // Any failed check, including a non-selection message, falls back to the non-sending
            // action.
            if (message is SelectionMessage && m is IronMatch {AsmodeeMatch: not null} match && match.AsmodeeMatch.IsApplyingPreviousActions is false) {
                return new AsmodeeMessageAction(message, m, player, waitForResponse);
            }
            return new ReconnectMessageAction(message, m, player, waitForResponse);
        }
    }
}
