/*
 * Sends a network message to a player and, for selection prompts, keeps the action queue suspended
 * until that selection is answered. A selection message gets a selection counter if it has none
 * and is registered through a ParallelResponseAction. The enumerator then yields
 * WaitForParallelResponse until the server match lets this account act or the response for that
 * counter arrives. A local player who has not timed out receives the prompt, while a remote or
 * timed-out player is answered by the AI instead. Any other message is dispatched once with no
 * waiting, and the factory lets the match build these actions from messages.
 */
using System.Collections.Generic;
using System.Linq;
using Canis;
using Canis.actions;
using Canis.entities;
using Canis.events;
using Canis.json.events;
using IronCanis.match;
using IronCanis.match.entities;
using Networking.selection.messages;
using Networking.shared.messages;
using Utils.commands;

namespace IronCanis.actions
{
    public class AsmodeeMessageAction: Action
    {
        public readonly PlayerEntity player;
        public readonly NetworkMessageEvent message;
        //If true, once we queue the action the action maintainer should wait till it reads a response for it
        private readonly bool waitForResponse;

        public AsmodeeMessageAction(NetworkMessageEvent message, Match m, PlayerEntity player = null, bool waitForResponse = true): base(m)
        {
            this.player = player;
            this.message = message;
            this.waitForResponse = waitForResponse;
        }

        public override IEnumerable<Action> execute() {
            Canis.messages.GameMessage sendMessage = message as Canis.messages.GameMessage;
            SelectionMessage selectionMessage = message as SelectionMessage;
            // Game messages carry the match's game ID before either branch dispatches them.
            if (sendMessage != null) sendMessage.GameID = Match.GameID;
            Canis.utils.ids.AccountID accountID = player?.AccountID;

            // Selections need an account to wait on and route to, so a player-less selection
            // throws instead of being sent.
            if (selectionMessage != null) {
                if (accountID == null) {
                    throw new System.InvalidOperationException("SelectionMessage without an accountID is unhandled on Asmodee Scalable Server");
                }
                // A zero counter means none has been set, so a fresh one is taken from the match;
                // every later wait and response check in this method keys on this value.
                if (selectionMessage.Counter == 0) {
                    selectionMessage.Counter = Match.GetNextSelectionCounter();
                }
                IronMatch ironMatch = (IronMatch) Match;
                yield return new ParallelResponseAction(player, selectionMessage.Counter, this.Match);
                UnityEngine.Debug.Log($"[AsmodeeMessageAction] We are waiting on account {accountID}" +
                                      $" and pending a response for selection message {selectionMessage.Prompt}, counter {selectionMessage.Counter}");

                // Waits while the account is not yet allowed to process its selection and the
                // response for this counter is still outstanding; it ends either when the account
                // gets its turn or when the response arrives without it.
                while (!ironMatch.AsmodeeMatch.ShouldProcessSelectionForAccount(accountID) && ironMatch.HasPendingResponse(selectionMessage.Counter))
                {
                    UnityEngine.Debug.Log($"[AsmodeeMessageAction] Waiting for processing from {accountID}, " +
                                          $"{ironMatch.TurnOrderedPlayers.First(p => p.AccountID == accountID)?.ourHouse}. {selectionMessage.Counter}");
                    yield return new WaitForParallelResponse(ironMatch);
                }

                // If the loop ended only because the response arrived, nothing more is done for
                // this message.
                if (ironMatch.AsmodeeMatch.ShouldProcessSelectionForAccount(accountID)) {
                    UnityEngine.Debug.Log($"[AsmodeeMessageAction] Start processing selection for {accountID}, " +
                                          $"{ironMatch.TurnOrderedPlayers.First(p => p.AccountID == accountID)?.ourHouse}");
                    // Only a local player who has not timed out is shown the prompt; a remote
                    // player, or a local one who has timed out, is answered by the AI below.
                    if (ironMatch.AsmodeeMatch.IsLocalPlayer(accountID) && !ironMatch.AsmodeeMatch.LocalPlayerTimedOut())
                    {
                        UnityEngine.Debug.Log($"[AsmodeeMessageAction] Dispatch message for local player");
                        Match.DispatchMessage(accountID, new Canis.messages.sequence.SequenceMessage(null, sendMessage));
                        // waitForResponse picks the kind of response action yielded; either way
                        // the loop below keeps waiting on the counter.
                        if(waitForResponse) {
                            UnityEngine.Debug.Log($"[AsmodeeMessageAction] Running WaitForResponseAction for {accountID}, " +
                                                  $"{ironMatch.TurnOrderedPlayers.First(p => p.AccountID == accountID)?.ourHouse}");
                            yield return new WaitForResponseAction(player, selectionMessage.Counter, this.Match);
                        }
                        else {
                            UnityEngine.Debug.Log($"[AsmodeeMessageAction] Running ParallelResponseAction for {accountID}, " +
                                                  $"{ironMatch.TurnOrderedPlayers.First(p => p.AccountID == accountID)?.ourHouse}");
                            yield return new ParallelResponseAction(player, selectionMessage.Counter, this.Match);
                        }

                        // Keeps waiting until the response arrives or the local player times out
                        // mid-selection.
                        while (ironMatch.HasPendingResponse(selectionMessage.Counter) && !ironMatch.AsmodeeMatch.LocalPlayerTimedOut()) {
                            yield return new WaitForParallelResponse(ironMatch);
                        }

                        // Handle the local player timing out in the middle of their turn->
                        if (ironMatch.HasPendingResponse(selectionMessage.Counter)
                            && ironMatch.AsmodeeMatch.ShouldProcessSelectionForAccount(accountID)
                            && ironMatch.AsmodeeMatch.LocalPlayerTimedOut())
                        {
                            foreach (Action action in UseAIForSelection(ironMatch, selectionMessage, accountID))
                            {
                                yield return action;
                            }
                        }
                    }
                    else
                    {
                        foreach (Action action in UseAIForSelection(ironMatch, selectionMessage, accountID))
                        {
                            yield return action;
                        }
                    }
                }
            }
            else
            {
                
                UnityEngine.Debug.Log($"[AsmodeeMessageAction] Dispatch Message for non-selection Message, accountID: {accountID}, gameMessage null: {sendMessage == null}");
                // A GameMessage is wrapped in a SequenceMessage, as in the local-player path; any
                // other message is sent as a DWDEvent.
                Match.DispatchMessage(accountID, sendMessage == null ? message as DWDEvent : new Canis.messages.sequence.SequenceMessage(null,sendMessage));
            }
        }

        /// <summary>
        /// Yields the match's and the player's pre-AI decision actions first; the player's
        /// SelectFrom command is executed synchronously only when the enumerator is resumed past
        /// both yields.
        /// </summary>
        private IEnumerable<Action> UseAIForSelection(IronMatch ironMatch, SelectionMessage selectionMessage, Canis.utils.ids.AccountID accountID)
        {
            UnityEngine.Debug.Log($"[AsmodeeMessageAction] Selecting for AI {accountID} {ironMatch.TurnOrderedPlayers.First(p => p.AccountID == accountID)?.ourHouse}");

            yield return Match.GetPreAIDecisionAction(selectionMessage);
            yield return player.GetPlayerPreAIDecisionAction(selectionMessage);
            CommandUtil.Execute(player.SelectFrom(selectionMessage, Match));
        }
    }
    /// <summary>
    /// Builds the action above, passing every argument through unchanged.
    /// </summary>
    public class AsmodeeMessageActionFactory : IMessageActionFactory
    {
        public Action Create(NetworkMessageEvent message, Match m, PlayerEntity player, bool waitForResponse)
        {
            return new AsmodeeMessageAction(message, m, player, waitForResponse);
        }
    }
}
