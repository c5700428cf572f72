/*
 * Builds game log messages for match events and AI diplomacy, keeps them in an in-memory list and
 * broadcasts them to the match as effect messages. The event builders (raid, pillage, combat,
 * support, tie-breaking, raven, wildling, new round) create History messages and return the lazy
 * sequence from SendGameLogMessage. GetAIGameLogMessage and GetCombatSupportMessage create Private
 * or Public messages from an AI player and wrap that sequence in a ChainedAction.
 * SendGameLogMessage drops anything involving a vassal, and everything in tutorial or campaign
 * matches; otherwise it records the message, mirrors it to the alliance store and sends it. For AI
 * receivers it can chain HandleGameLogMessage, which decides to accept or reject support and
 * alliance requests. Because SendGameLogMessage is an iterator, none of this runs until the
 * returned sequence is enumerated.
 */
using Canis.actions;
using Canis.entities;
using Canis.utils.ids;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match.entities;
using IronCanis.networking.messages.effect;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Canis.utils.localization;
using Utils;
using Canis.json.events;
using Canis.attributes;
using Canis.messages.effect;
using gamelib.IronCanis.entities;
using Action = Canis.actions.Action;

namespace IronCanis.match
{
    /// <summary>
    /// Handles the creation and sending of specific types of game log messages
    /// </summary>
    public class GameLogManager 
    {
        /// <summary>
        /// Match this manager reports on; used for player lookup, the tutorial, campaign and
        /// restore flags, the random source and the network send.
        /// </summary>
        private IronMatch ironmatch;
        /// <summary>
        /// Every message that passed the vassal filter, in the order it was added; getLogs hands
        /// out this same list, not a copy.
        /// </summary>
        private List<GameLogMessage> logs;

        public GameLogManager(IronMatch m)
        {
            ironmatch = m;
            logs = new List<GameLogMessage>();
        }

        #region base methods
        /// <summary>
        /// Iterator method: the filter, logging and send only happen when the caller enumerates the
        /// result. canProcess is true only for AI-authored requests, so an AI receiver answers them
        /// automatically; the replies built in HandleGameLogMessage are sent with the default
        /// false, so a reply never triggers another reply.
        /// </summary>
        private IEnumerable<Action> SendGameLogMessage(GameLogMessage glm, bool canProcess = false)
        {
            var glmReceiver = glm.GetReceiver();
            // The Empty check avoids a player lookup for messages with no receiver or requester.
            bool isVassal = glmReceiver != AccountID.Empty && ironmatch.GetPlayerEntity(glmReceiver).IsVassal();
            var glmRequester = glm.GetRequester();
            bool isVassalRequest = glmRequester != AccountID.Empty && ironmatch.GetPlayerEntity(glmRequester).IsVassal();
            bool isTutorial = ironmatch.IsTutorial;
            bool isCampaign = ironmatch.IsCampaign;
            // Suppressed messages are neither logged, stored for the alliance nor sent, and the
            // sequence yields nothing.
            if (isVassal || isVassalRequest || isTutorial || isCampaign)
                yield break;
            var glm_effect = new GameLogEffectMessage
            {
                message = glm
            };

            // Recording happens before the network check, so while game actions are being restored
            // the message still enters the log without being broadcast again.
            AddToLogs(glm);
            UpdatePVEAllianceMessages(glm);
            if (!ironmatch.restoringGameActions)
                yield return ((NetworkMessageEvent)new EffectPlayed { EffectMessage = glm_effect }).Send(ironmatch);

            // The AI reply is yielded as a further action in the same sequence, so it runs right
            // after the original message is sent.
            if (canProcess && ironmatch.GetPlayerEntity(glm.GetReceiver()).IsAI)
                yield return HandleGameLogMessage(glm);
            
        }

        /// <summary>
        /// Copies a message into the match's alliance message store when the match is storing a PVE
        /// game. History messages and anything involving a vassal are left out.
        /// </summary>
        private void UpdatePVEAllianceMessages(GameLogMessage glm)
        {
            // We want to store all of the public and private game log messages for the alliance.
            var glmReceiver = glm.GetReceiver();
            bool isVassal = glmReceiver != AccountID.Empty && ironmatch.GetPlayerEntity(glmReceiver).IsVassal();
            var glmRequester = glm.GetRequester();
            bool isVassalRequest = glmRequester != AccountID.Empty && ironmatch.GetPlayerEntity(glmRequester).IsVassal();
            if (ironmatch.PVEStoringGame() && glm.GetLogType() != LogTypes.History && !isVassal && !isVassalRequest)
            {
                ironmatch.addToAllianceMsgs(glm);
            }
        }

        /// <summary>
        /// Turns an incoming message into the action that answers it. Support and alliance requests
        /// produce a reply from the receiver's AI profile. Responses, local notifications and
        /// Public messages are passed on to SendGameLogMessage. Anything else yields a NoopAction.
        /// </summary>
        public Action HandleGameLogMessage(GameLogMessage glm)
        {
            // Restoring Game Actions
            if (glm.IsReconnect() && glm.GetLogType() != LogTypes.History)
            {
                // During reconnect a non-History message is only recorded and answered with a
                // no-op, so no reply is built or sent.
                AddToLogs(glm);
                return new NoopAction(ironmatch);
            }

            // History messages, including reconnect ones, reach the default case and return a
            // no-op without being logged here.
            var logType = glm.GetLogType();
            switch (logType)
            {
                case LogTypes.Private:
                    // The incoming request is recorded before the reply is built, so it appears in
                    // the log ahead of the answer.
                    if (glm.IsSupportRequest())
                    {
                        AddToLogs(glm);
                        UpdatePVEAllianceMessages(glm);
                        var supportRequester = glm.GetRequester();
                        var supportRequested = glm.GetReceiver();

                        // Both casts assume the players are IronPlayer instances; any other
                        // PlayerEntity throws InvalidCastException.
                        IronPlayer requesterPlayer = (IronPlayer)ironmatch.GetPlayerEntity(supportRequester);
                        IronPlayer supportedPlayer = (IronPlayer)ironmatch.GetPlayerEntity(supportRequested);
                        var supportedHouse = supportedPlayer.GetAttributeValue(IronAttributes.House, FamilyHouses.None);
                        var round = glm.GetRound();
                        var score = requesterPlayer.GetAttributeValue(IronAttributes.Score, 0);
                        // True when the requester's score equals the highest score in the match,
                        // so ties count. With scores 5, 5 and 3, a requester on 5 is highest.
                        // First() throws if there are no turn-ordered players.
                        bool isHighestScore = ironmatch.TurnOrderedPlayers.Select(a => a.GetAttributeValue(IronAttributes.Score, 0)).OrderByDescending(a => a).First() == score;
                        // True when the requester's AI profile is allied with any other player;
                        // scores play no part despite the name.
                        bool isAllyHighestScore = ironmatch.TurnOrderedPlayers.Any(p => p.AccountID != supportRequester && requesterPlayer.aiProfile.IsAlliedWith(p.AccountID));


                        // We send a refusal if certain thresholds are met, otherwise we accept the request
                        GameLogMessage responseMessage = new GameLogMessage();

                        // The reply swaps the two parties: the original requester receives it, and
                        // the asked player becomes its requester.
                        responseMessage.Has(IronAttributes.LogType, LogTypes.Private);
                        responseMessage.Has(IronAttributes.GameLogReceiver, supportRequester);
                        responseMessage.Has(IronAttributes.GameLogRequester, supportRequested);
                        // The reply copies the request's ID and version, tying the answer to the
                        // request it belongs to.
                        responseMessage.Has(IronAttributes.GameLogID, glm.GetID());
                        responseMessage.Has(IronAttributes.GameLogVersion, glm.GetVersion());

                        // && binds tighter than ||, so the request is rejected when agreeableness
                        // toward the requester is at least the round and the requester has any
                        // ally, or when the two players had an alliance broken, or when the
                        // requester scores 4 or more and ties for the top. Example: round 3,
                        // agreeableness 2, no broken alliance, requester alone on 4 points gives a
                        // rejection through the last clause; on 3 points it is accepted.
                        if (supportedPlayer.aiProfile.GetAgreeableness(supportRequester) >= round && isAllyHighestScore || supportedPlayer.aiProfile.HadAllianceBroken(supportRequester)
                            || score >= 4 && isHighestScore)
                        {
                            // [player] is filled with the house of the responding player, not the
                            // requester.
                            var @params = new TextVariables().WithObject("[player]", supportedHouse.ToString());
                            responseMessage.Has(IronAttributes.LogText, new LocalizableTextVariables("gamelogmessage.rejectSupport", @params));
                            responseMessage.Has(IronAttributes.GameLogFlavor, "RejectSupport");
                        }
                        else
                        {
                            // NOTE: This is the same as the localization above, but may be different later, so leaving it separate here.
                            var @params = new TextVariables().WithObject("[player]", supportedHouse.ToString());
                            responseMessage.Has(IronAttributes.LogText, new LocalizableTextVariables("gamelogmessage.acceptSupport", @params));
                            responseMessage.Has(IronAttributes.GameLogFlavor, "AcceptSupport");
                        }
                        responseMessage.Truncate();

                        // The responding AI is the action's context, so the reply is attributed to
                        // that player.
                        return new ChainedAction(ironmatch, SendGameLogMessage(responseMessage)).WithContext(supportedPlayer);
                    }
                    else if (glm.IsAllianceRequest())
                    {
                        // Mirrors the support branch: the same reject rule, with alliance
                        // localization keys and flavors.
                        AddToLogs(glm);
                        UpdatePVEAllianceMessages(glm);
                        var allianceRequester = glm.GetRequester();
                        var allianceRequested = glm.GetReceiver();

                        IronPlayer allianceRequestedIPlayer = (IronPlayer)ironmatch.GetPlayerEntity(allianceRequested);
                        IronPlayer requesterPlayer = (IronPlayer)ironmatch.GetPlayerEntity(allianceRequester);
                        var allianceHouse = allianceRequestedIPlayer.GetAttributeValue(IronAttributes.House, FamilyHouses.None);
                        var round = glm.GetRound();
                        var score = requesterPlayer.GetAttributeValue(IronAttributes.Score, 0);
                        bool isHighestScore = ironmatch.TurnOrderedPlayers.Select(a => a.GetAttributeValue(IronAttributes.Score, 0)).OrderByDescending(a => a).First() == score;
                        bool isAllyHighestScore = ironmatch.TurnOrderedPlayers.Any(p => p.AccountID != allianceRequester && requesterPlayer.aiProfile.IsAlliedWith(p.AccountID));
                        GameLogMessage responseMessage = new GameLogMessage();

                        responseMessage.Has(IronAttributes.LogType, LogTypes.Private);
                        responseMessage.Has(IronAttributes.GameLogReceiver, allianceRequester);
                        responseMessage.Has(IronAttributes.GameLogRequester, allianceRequested);
                        responseMessage.Has(IronAttributes.GameLogID, glm.GetID());
                        responseMessage.Has(IronAttributes.GameLogVersion, glm.GetVersion());

                        // Same precedence as the support rule: (agreeableness >= round &&
                        // requester has an ally) || broken alliance || (score >= 4 && highest
                        // score).
                        if (allianceRequestedIPlayer.aiProfile.GetAgreeableness(allianceRequester) >= round && isAllyHighestScore || allianceRequestedIPlayer.aiProfile.HadAllianceBroken(allianceRequester)
                            || score >= 4 && isHighestScore)
                        {
                            var @params = new TextVariables().WithObject("[player]", allianceHouse.ToString());
                            responseMessage.Has(IronAttributes.LogText, new LocalizableTextVariables("gamelogmessage.rejectAlliance", @params));
                            responseMessage.Has(IronAttributes.GameLogFlavor, "RejectAlliance");
                        }
                        else
                        {
                            // NOTE: This is the same as the localization above, but may be different later, so leaving it separate here.
                            var @params = new TextVariables().WithObject("[player]", allianceHouse.ToString());
                            responseMessage.Has(IronAttributes.LogText, new LocalizableTextVariables("gamelogmessage.acceptAlliance", @params));
                            responseMessage.Has(IronAttributes.GameLogFlavor, "AcceptAlliance");
                        }
                        responseMessage.Truncate();

                        return new ChainedAction(ironmatch, SendGameLogMessage(responseMessage)).WithContext(allianceRequestedIPlayer);
                    }
                    else if (glm.IsSupportResponse() || glm.IsAllianceResponse() || glm.IsLocalSupportNotification() || glm.IsLocalAllianceNotification())
                    {
                        // Responses and local notifications need no decision; they are sent
                        // unchanged with the receiver as context. Logging happens inside
                        // SendGameLogMessage once the sequence runs.
                        var glmReceiver = glm.GetReceiver();
                        var glmReceiverPlayer = ironmatch.GetPlayerEntity(glmReceiver);
                        return new ChainedAction(ironmatch, SendGameLogMessage(glm)).WithContext(glmReceiverPlayer);
                    }
                    // Private messages of any other kind drop through to the no-op at the end.
                    break;
                case LogTypes.Public:
                    // Public messages are sent as-is with the requester as the action's context.
                    AccountID publicRequester = glm.GetRequester();
                    PlayerEntity publicGlmRequester = ironmatch.GetPlayerEntity(publicRequester);
                    return new ChainedAction(ironmatch, SendGameLogMessage(glm)).WithContext(publicGlmRequester);
                default:
                    break;
            }
            return new NoopAction(ironmatch);
        }

        /// <summary>
        /// Appends each message unless its receiver or requester is a vassal. Messages with Empty
        /// for both parties are always kept.
        /// </summary>
        public void AddToLogs(params GameLogMessage[] messages)
        {
            foreach (var message in messages)
            {
                var glmReceiver = message.GetReceiver();
                bool isVassal = glmReceiver != AccountID.Empty && ironmatch.GetPlayerEntity(glmReceiver).IsVassal();
                var glmRequester = message.GetRequester();
                bool isVassalRequest = glmRequester != AccountID.Empty && ironmatch.GetPlayerEntity(glmRequester).IsVassal();

                if (!isVassal && !isVassalRequest)
                    logs.Add(message);
            }                
        }

        /// <summary>
        /// Returns the live internal list, so changes made by the caller affect this manager's log.
        /// </summary>
        public List<GameLogMessage> getLogs()
        {
            return logs;
        }

        /// <summary>
        /// Messages without a LogType attribute read as None and are left out of the history list.
        /// </summary>
        public List<GameLogMessage> getHistoryLogs()
        {
            return logs.Where(log => log.GetAttributeValue(IronAttributes.LogType, LogTypes.None) == LogTypes.History).ToList();
        }

        /// <summary>
        /// The complement of getHistoryLogs; messages with no LogType land here.
        /// </summary>
        public List<GameLogMessage> getNonHistoryLogs()
        {
            return logs.Where(log => log.GetAttributeValue(IronAttributes.LogType, LogTypes.None) != LogTypes.History).ToList();
        }
        #endregion

        #region Send GameLogMessage LocalizedGameLogMessage
        /// <summary>
        /// Raid and pillage share one template and differ only in the localization key.
        /// </summary>
        public IEnumerable<Action> SendRaidMessage(FamilyHouses raider, FamilyHouses raidee, Entity area)
        {
            return GeneralRaidMessage(raider, raidee, area, "gamelogmessage.raid");
        }

        public IEnumerable<Action> SendPillageMessage(FamilyHouses raider, FamilyHouses raidee, Entity area)
        {
            return GeneralRaidMessage(raider, raidee, area, "gamelogmessage.pillage");
        }

        /// <summary>
        /// Builds a History message naming both houses and the area. For a port, the name of the
        /// port's parent entity is used. A missing name value becomes a null [area] entry because
        /// of the ?. operator.
        /// </summary>
        private IEnumerable<Action> GeneralRaidMessage(FamilyHouses raider, FamilyHouses raidee, Entity area, string locstr)
        {
            GameLogMessage glm = new GameLogMessage();
            var @params = new TextVariables().WithObject("[raider]", raider.ToString()).WithObject("[raidee]", raidee.ToString());
            if (area.GetAttributeValue(IronAttributes.IronType, IronTypes.None) == IronTypes.Port)
            {
                @params.WithObject("[area]", area.Parent.GetAttribute<LocalizableText>(TCAttributes.Name).Value?.ToString());
            }
            else
            {
                @params.WithObject("[area]", area.GetAttribute<LocalizableText>(TCAttributes.Name).Value?.ToString());
            }
            var ltv = new LocalizableTextVariables(locstr, @params);

            glm.Has(IronAttributes.LogText, ltv);
            glm.Has(IronAttributes.LogType, LogTypes.History);
            // GameLogPlayers lists the houses the entry concerns: the raider first, then the
            // raided house.
            glm.Has(IronAttributes.GameLogPlayers, new List<FamilyHouses> { raider, raidee });
            return SendGameLogMessage(glm);
        }

        /// <summary>
        /// Unlike the raid text, the area name is read without a null check, so a missing name
        /// value throws here.
        /// </summary>
        public IEnumerable<Action> CombatMessage(FamilyHouses winner, FamilyHouses loser, Entity area)
        {
            GameLogMessage glm = new GameLogMessage();
            var @params = new TextVariables().WithObject("[winner]", winner.ToString()).WithObject("[loser]", loser.ToString()).WithObject("[area]", area.GetAttribute<LocalizableText>(TCAttributes.Name).Value.ToString());
            var ltv = new LocalizableTextVariables("gamelogmessage.combat", @params);

            glm.Has(IronAttributes.LogText, ltv);
            glm.Has(IronAttributes.LogType, LogTypes.History);
            glm.Has(IronAttributes.GameLogPlayers, new List<FamilyHouses> { winner, loser });
            return SendGameLogMessage(glm);
        }

        /// <summary>
        /// GameLogPlayers holds three houses here: supporter, supported player and opponent.
        /// </summary>
        public IEnumerable<Action> SupportMessage(FamilyHouses supportingPlayer, FamilyHouses playerBeingSupported, FamilyHouses opponent, Entity area)
        {
            GameLogMessage glm = new GameLogMessage();
            var @params = new TextVariables().WithObject("[supporter]", supportingPlayer.ToString()).WithObject("[supportee]", playerBeingSupported.ToString()).WithObject("[area]", area.GetAttribute<LocalizableText>(TCAttributes.Name).Value.ToString()).WithObject("[opponent]", opponent.ToString());
            var ltv = new LocalizableTextVariables("gamelogmessage.support", @params);

            glm.Has(IronAttributes.LogText, ltv);
            glm.Has(IronAttributes.LogType, LogTypes.History);
            glm.Has(IronAttributes.GameLogPlayers, new List<FamilyHouses> { supportingPlayer, playerBeingSupported, opponent });
            return SendGameLogMessage(glm);
        }

        /// <summary>
        /// For when a tiebreaking occurs from defiler's mark, where a fh invokes who should cycle first if there's a tie
        /// </summary>
        public IEnumerable<Action> GeneralTieBreaking(List<EntityID> newOrder, Tracks track, FamilyHouses fh = FamilyHouses.None)
        {
            // With fh set, the wildling tiebreak text is used and no track is attached. Otherwise
            // the winner is worked out from the current bids, and the king's court text is used
            // together with the track.
            var ironThrone = ironmatch.GetIronThronePlayer();
            var ironThronePlayerHouse = ironThrone.GetAttributeValue(IronAttributes.House, FamilyHouses.None);
            if (fh != FamilyHouses.None)
            {
                var @paramswf = new TextVariables().WithObject("[housename]", ironThronePlayerHouse.ToString()).WithObject("[winner]", fh.ToString());
                var ltvwf = new LocalizableTextVariables("gamelogmessage.wildlingTiebreaking", @paramswf);
                return GeneralTieBreaking(ltvwf, ironThronePlayerHouse, fh);
            }

            var ksaiPlayerHouse = FamilyHouses.None;
            // Groups players by BidAmount from highest to lowest and stops at the first group with
            // a tie. Example: bids A=3, B=3, C=1 and newOrder [B, A, C] give the group for 3, and
            // B's house as the winner. With no tied group, the winner stays None. First() throws
            // if none of the tied players appear in newOrder.
            foreach (var group in ironmatch.TurnOrderedPlayers.GroupBy(a => a.GetAttributeValue(IronAttributes.BidAmount, 0)).OrderByDescending(a => a.Key))
            {
                if (group.Count() > 1)
                {
                    var higherPriority = newOrder.First(entID => group.ToList().Exists(player => player.EntityID == entID));
                    ksaiPlayerHouse = ironmatch.Entities[higherPriority].GetAttributeValue(IronAttributes.House, FamilyHouses.None);
                    break;
                }
            }

            var @params = new TextVariables().WithObject("[housename]", ironThronePlayerHouse.ToString()).WithObject("[winner]", ksaiPlayerHouse.ToString());
            var ltv = new LocalizableTextVariables("gamelogmessage.kingsCourtTiebreaking", @params);

            return GeneralTieBreaking(ltv, ironThronePlayerHouse, ksaiPlayerHouse, track);
        }

        /// <summary>
        /// Track labels are attached only when a track is passed. A track outside the three handled
        /// cases leaves valueStr null, and the Description is built from that null key.
        /// </summary>
        private IEnumerable<Action> GeneralTieBreaking(LocalizableTextVariables ltv, FamilyHouses tieBreaker, FamilyHouses winningPlayer, Tracks? track = null)
        {
            GameLogMessage glm = new GameLogMessage();

            glm.Has(IronAttributes.LogText, ltv);
            glm.Has(IronAttributes.LogType, LogTypes.History);
            // The tie-breaker (the iron throne holder) is listed first and the winner second.
            glm.Has(IronAttributes.GameLogPlayers, new List<FamilyHouses> { tieBreaker, winningPlayer });
            if (track != null)
            {
                string valueStr = null;
                switch (track)
                {
                    case Tracks.IronThrone:
                        valueStr = "bid.ironthrone";
                        break;
                    case Tracks.Fiefdom:
                        valueStr = "bid.fiefdom";
                        break;
                    case Tracks.KingsCourt:
                        valueStr = "bid.kingscourt";
                        break;
                }
                glm.Has(IronAttributes.Description, new LocalizableText(valueStr));
            }
            return SendGameLogMessage(glm);
        }

        /// <summary>
        /// RavenChoice and RavenChoiceTop differ only in the localization key; both credit the
        /// raven holder's house.
        /// </summary>
        public IEnumerable<Action> RavenChoice()
        {
            var ravenBearer = ironmatch.GetRavenPlayer();
            var ravenBearerHouse = ravenBearer.GetAttributeValue(IronAttributes.House, FamilyHouses.None);
            GameLogMessage glm = new GameLogMessage();
            var @params = new TextVariables().WithObject("[ravenPlayer]", ravenBearerHouse.ToString());
            var ltv = new LocalizableTextVariables("gamelogmessage.ravenChoice", @params);

            glm.Has(IronAttributes.LogText, ltv);
            glm.Has(IronAttributes.LogType, LogTypes.History);
            glm.Has(IronAttributes.GameLogPlayers, new List<FamilyHouses> { ravenBearerHouse });
            return SendGameLogMessage(glm);
        }

        public IEnumerable<Action> RavenChoiceTop()
        {
            var ravenBearer = ironmatch.GetRavenPlayer();
            var ravenBearerHouse = ravenBearer.GetAttributeValue(IronAttributes.House, FamilyHouses.None);
            GameLogMessage glm = new GameLogMessage();
            var @params = new TextVariables().WithObject("[ravenPlayer]", ravenBearerHouse.ToString());
            var ltv = new LocalizableTextVariables("gamelogmessage.ravenChoiceTop", @params);

            glm.Has(IronAttributes.LogText, ltv);
            glm.Has(IronAttributes.LogType, LogTypes.History);
            glm.Has(IronAttributes.GameLogPlayers, new List<FamilyHouses> { ravenBearerHouse });
            return SendGameLogMessage(glm);
        }

        public IEnumerable<Action> WildlingAttackWin(FamilyHouses winner, EntityID card)
        {
            // The card name is the resolved DisplayText, so it is fixed into the message as plain
            // text rather than as a localization key.
            var cardName = ironmatch.Entities[card].GetAttribute<LocalizableText>(TCAttributes.Name).Value.DisplayText;
            GameLogMessage glm = new GameLogMessage();
            var @params = new TextVariables().WithObject("[winner]", winner.ToString()).WithObject("[card]", cardName);
            var ltv = new LocalizableTextVariables("gamelogmessage.wildlingWin", @params);

            glm.Has(IronAttributes.LogText, ltv);
            glm.Has(IronAttributes.LogType, LogTypes.History);
            glm.Has(IronAttributes.GameLogPlayers, new List<FamilyHouses> { winner });
            return SendGameLogMessage(glm);
        }

        public IEnumerable<Action> WildlingAttackLose(FamilyHouses loser, EntityID card)
        {
            var cardName = ironmatch.Entities[card].GetAttribute<LocalizableText>(TCAttributes.Name).Value.DisplayText;
            GameLogMessage glm = new GameLogMessage();
            var @params = new TextVariables().WithObject("[loser]", loser.ToString()).WithObject("[card]", cardName);
            var ltv = new LocalizableTextVariables("gamelogmessage.wildlingLose", @params);

            glm.Has(IronAttributes.LogText, ltv);
            glm.Has(IronAttributes.LogType, LogTypes.History);
            glm.Has(IronAttributes.GameLogPlayers, new List<FamilyHouses> { loser });
            return SendGameLogMessage(glm);
        }

        /// <summary>
        /// The round entry names no players, so its GameLogPlayers attribute is never set.
        /// </summary>
        public IEnumerable<Action> NextRound(int round)
        {
            GameLogMessage glm = new GameLogMessage();
            var @params = new TextVariables().WithObject("[round]", round.ToString());
            var ltv = new LocalizableTextVariables("gamelogmessage.newRound", @params);
            glm.Has(IronAttributes.LogText, ltv);
            glm.Has(IronAttributes.LogType, LogTypes.History);
            return SendGameLogMessage(glm);
        }

        #endregion


        // Have AI players message other AI/Human players
        public Action GetAIGameLogMessage(PlayerEntity aiPlayer)
        {
            // Produces at most one message per call, checked in order: alliance request, support
            // request, public warning. All three random rolls are made up front, which uses the
            // same amount of randomness every call. The odds are 50%, 50% and 20%, and nothing is
            // sent before round 2.
            IronPlayer ironPlayer = (IronPlayer)aiPlayer;
            IronPlaymat playmat = (IronPlaymat)ironmatch.Playmat;
            FamilyHouses aiPlayerHouse = aiPlayer.GetAttributeValue(IronAttributes.House, FamilyHouses.None);
            // Round comes from the playmat's OnTurn attribute; -1 when it is absent, which fails
            // every round > 1 check.
            var round = ironmatch.Playmat.GetAttributeValue(TCAttributes.OnTurn, -1);
            // True when this AI is already allied with anyone; such an AI sends no alliance
            // requests.
            bool isAllyHighestScore = ironmatch.TurnOrderedPlayers.Any(p => p.AccountID != aiPlayer.AccountID && ironPlayer.aiProfile.IsAlliedWith(p.AccountID));
            bool flipCoinAlliance = ironmatch.Random.Next(100) < 50;
            bool flipCoinSupport = ironmatch.Random.Next(100) < 50;
            bool flipCoinWarning = ironmatch.Random.Next(100) < 20;

            // Request alliances from a random player
            if (round > 1 && !isAllyHighestScore && flipCoinAlliance)
            {
                // The target is a random other player. First() throws if the AI is the only
                // turn-ordered player.
                var targetCandidatePlayers = ironmatch.TurnOrderedPlayers.Where(player => player.AccountID != aiPlayer.AccountID).Select(a => a.AccountID).ToList();
                targetCandidatePlayers.Shuffle();
                var allianceRequested = targetCandidatePlayers.First();
                GameLogMessage glm = new GameLogMessage();
                var @params = new TextVariables().WithObject("[player]", aiPlayerHouse.ToString());
                // Version is the match's alliance state version, or -1 when that match object is
                // null. It lets a later reply carry the version the request was made under.
                glm.WithLogType(LogTypes.Private)
                    .WithVersion(ironmatch.AsmodeeMatch?.GetAllianceStateVersion() ?? -1)
                    .WithLogText("gamelogmessage.allianceRequest", @params)
                    .WithFlavor("RequestAlliance")
                    .WithReceiver(allianceRequested)
                    .WithRequester(aiPlayer.AccountID)
                    .WithRound(round)
                    .WithRandomID();
                glm.Truncate();
                // canProcess true makes an AI receiver answer at once through
                // HandleGameLogMessage.
                return new ChainedAction(ironmatch, SendGameLogMessage(glm, true)).WithContext(aiPlayer);
            }

            // Request support if they are in a region with 2+ house opponents
            var hasContestedNodes = playmat.GetOrdersInPlay(aiPlayerHouse, OrderTypes.March).ToList()
                .Where(order => ironPlayer.aiProfile.GetThreateningAreas(order.Parent).Select(area => ((IronMapNode)area).GetRulingHouse()).Distinct().ToList().Count > 1).ToList();
            // hasContestedNodes holds the AI's march orders whose threatening areas are ruled by
            // more than one distinct house. Example: a march threatened by areas ruled by two
            // different houses qualifies; one threatened only by areas of a single house does not.
            if (round > 1 && hasContestedNodes.Any() && flipCoinSupport)
            {
                // Shuffling picks a random contested order; First() is then read three times and
                // always returns the same order.
                hasContestedNodes.Shuffle();
                var contestedRegionName = hasContestedNodes.First().Parent.GetAttributeValue(TCAttributes.Name, LocalizableText.Empty);
                // The support target is the house ruling the first threatening area of that order.
                var supportRequestHouse = ironPlayer.aiProfile.GetThreateningAreas(hasContestedNodes.First().Parent).Select(area => ((IronMapNode)area).GetRulingHouse()).First();
                var supportRequestPlayer = ironmatch.GetPlayerFromHouse(supportRequestHouse);

                // When the AI is already allied with that player, no request is sent and control
                // falls through to the warning check.
                if (!ironPlayer.aiProfile.IsAlliedWith(supportRequestPlayer.AccountID))
                {
                    GameLogMessage glm = new GameLogMessage();
                    var @params2 = new TextVariables().WithObject("[player]", aiPlayerHouse.ToString()).WithObject("[region]", contestedRegionName.ToString());
                    glm.WithLogType(LogTypes.Private)
                         .WithVersion(ironmatch.AsmodeeMatch?.GetAllianceStateVersion() ?? -1)
                         .WithLogText("gamelogmessage.supportRequest", @params2)
                         .WithFlavor("RequestSupport")
                         .WithReceiver(supportRequestPlayer.AccountID)
                         .WithRequester(aiPlayer.AccountID)
                         .WithRegion(hasContestedNodes.First().Parent.EntityID)
                         .WithRound(round)
                         .WithRandomID();
                    glm.Truncate();
                    return new ChainedAction(ironmatch, SendGameLogMessage(glm, true)).WithContext(aiPlayer);
                }
            }

            // Give public warnings that there's another player who's going to win
            if (round > 1 && flipCoinWarning)
            {
                GameLogMessage glm = new GameLogMessage();
                // Warns about the highest-scoring other player. OrderByDescending is stable, so on
                // a tied score the one earliest in turn order is chosen.
                var firstPlace = ironmatch.TurnOrderedPlayers.Where(player => player.AccountID != aiPlayer.AccountID).OrderByDescending(player => player.GetAttributeValue(IronAttributes.Score, 0)).First();
                var firstPlaceHouse = firstPlace.GetAttributeValue(IronAttributes.House, FamilyHouses.None);
                var @params3 = new TextVariables().WithObject("[player1]", aiPlayerHouse.ToString()).WithObject("[player2]", firstPlaceHouse.ToString());
                glm.WithLogText("gamelogmessage.warnOfThreatHouse", @params3)
                    .WithLogType(LogTypes.Public)
                    .WithFlavor("WarnOfThreatHouse")
                    .WithRequester(aiPlayer.AccountID)
                    .WithReceiver(firstPlace.AccountID)
                    .WithRandomID();
                // Public warnings are sent without canProcess, so they never trigger an automatic
                // reply.
                return new ChainedAction(ironmatch, SendGameLogMessage(glm)).WithContext(aiPlayer);
            }

            return new NoopAction(ironmatch);
        }

        /// <summary>
        /// Offers an alliance, with a 50% chance from round 2 on, to a player who supported this AI
        /// in combat. No offer is made when the AI is already allied with that player or an earlier
        /// alliance between them was broken.
        /// </summary>
        public Action GetCombatSupportMessage(PlayerEntity aiPlayer, AccountID supporter)
        {
            IronPlayer ironPlayer = (IronPlayer)aiPlayer;
            FamilyHouses aiPlayerHouse = aiPlayer.GetAttributeValue(IronAttributes.House, FamilyHouses.None);
            var round = ironmatch.Playmat.GetAttributeValue(TCAttributes.OnTurn, -1);

            if (round > 1 && ironmatch.Random.Next(100) < 50 && !ironPlayer.aiProfile.IsAlliedWith(supporter) && !ironPlayer.aiProfile.HadAllianceBroken(supporter))
            {
                GameLogMessage glm = new GameLogMessage();
                var @params = new TextVariables().WithObject("[player]", aiPlayerHouse.ToString());
                // Unlike GetAIGameLogMessage, this request sets no version.
                glm.WithLogType(LogTypes.Private)
                    .WithLogText("gamelogmessage.allianceRequest", @params)
                    .WithFlavor("RequestAlliance")
                    .WithReceiver(supporter)
                    .WithRequester(aiPlayer.AccountID)
                    .WithRound(ironmatch.Playmat.GetAttributeValue(TCAttributes.OnTurn, 0))
                    .WithRandomID();
                // canProcess true lets an AI supporter reply automatically to the offer.
                return new ChainedAction(ironmatch, SendGameLogMessage(glm, true)).WithContext(aiPlayer);
            }

            return new NoopAction(ironmatch);
        }
    }
}
