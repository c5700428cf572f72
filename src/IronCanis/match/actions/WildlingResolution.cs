/*
 * Resolves the top wildling card against the players' power-token bids and yields the resulting
 * actions in order. Non-vassal players not filtered from bidding are ranked by BidAmount, the card
 * is revealed, every ranked player pays their bid, and the bid total is compared with a threshold
 * from IronConstants.WildlingDefaultData. Meeting the threshold hands off to NightsWatchWon and
 * resets WildlingIndex. Falling short hands the lowest bidder to WildlingsWon and lowers the
 * index. Ties on a card with abilities go to the Iron Throne holder through a ReorderPicker.
 * Afterwards the card is discarded, the deck is refilled if empty and port nodes are checked for
 * abandoned ships.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using Canis;
using Networking.selection.messages.outgoing;
using Networking.selection.targetresponse;
using Canis.entities;
using Canis.actions;
using Canis.events;
using Canis.attributes;
using Canis.context;
using Canis.utils.ids;
using gamelib.IronCanis.match.actions;
using IronCanis.abilities;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match;
using IronCanis.match.entities;
using IronCanis.match.targetpickers;
using IronCanis.networking.messages;
using IronCanis.networking.messages.effect;
using Canis.messages.effect;
using Canis.utils.localization;

namespace IronCanis.match.actions
{
    public class WildlingResolution : Canis.actions.Action
    {
        public WildlingResolution(Canis.Match m)
            : base(m)
        {

        }

        public override IEnumerable<Canis.actions.Action> execute()
        {
            IronMatch im = (IronMatch) Match;
            IronPlaymat ip = (IronPlaymat) Match.Playmat;

            // Wildling Info that has to be returned to the client, must be filled with stuff from this Action
            WildlingInfo wi = new WildlingInfo();

            // Accounts listed here sit out the bid entirely; an absent attribute gives an empty
            // list, so nobody is excluded.
            var filteredFromWildlingBidding = Match.Playmat.GetAttributeValue(IronAttributes.FilteredFromWildlingBidding,
                                                                              new List<AccountID>());

            var validPlayers = im.GetNonVassalPlayers().Where(a => !filteredFromWildlingBidding.Contains(a.AccountID));

            // Highest bid comes first, and unset bids count as 0; OrderByDescending is stable, so
            // equal bids keep the order in which GetNonVassalPlayers returned them.
            var orderedPlayers = validPlayers.OrderByDescending(a => a.GetAttributeValue(IronAttributes.BidAmount, 0)).ToArray();

            var wildlingCard = ip.WildlingDeck.Children.First();
            wi.wildlingCard = wildlingCard.EntityID;
            // The card's first child holds its ability definitions; its child 0 is what
            // NightsWatchWon gets, and WildlingsWon uses children 1 and 2.
            var abilities = wildlingCard.Children.First();
            

            var time = AddTimeForAnimations.FromSeconds(1, Match);
            yield return time;

            // Show the player what the wildling card is
            var sh = new SequenceHelper("PresentCard", Match);
            yield return sh.Start();
            yield return new ChangeAttribute<EntityID>(IronAttributes.WildlingCard, wildlingCard.EntityID, Match).Targeting(ip);

            yield return sh.Stop();

            // Get the total bid amount and send the results to everyone           
            int totalBid = 0;
            var playerAmts = new System.Collections.Generic.Dictionary<AccountID, int>();
            foreach (var p in validPlayers)
            {
                int amt = p.GetAttributeValue(IronAttributes.BidAmount, 0);
                playerAmts.Add(p.AccountID, amt);
                totalBid += amt;
                // Every ranked player pays their full bid in power tokens before the outcome is
                // decided, whichever side wins.
                yield return new RemovePowerToken(Match, amt).Targeting(p);
            }
            
            wi.playerScores = playerAmts; //send this data along to clients

            // The stored index is clamped to the last entry of WildlingDefaultData and selects the
            // bid threshold; with 7 entries and a stored index of 9 it reads entry 6. A total
            // equal to the threshold counts as a Night's Watch win.
            int wildlingIndex = Math.Min(IronConstants.WildlingDefaultData.Count - 1, ip.GetAttributeValue(IronAttributes.WildlingIndex, 0));
            // Do battle
            if (totalBid >= IronConstants.WildlingDefaultData[wildlingIndex])
            {

                // Night's Watch Won on Bid
                bool isTiebreak = false;

                // The first ranked player is the winner whenever no tie has to be broken.
                IronPlayer winner = orderedPlayers.First();

                int firstBidAmount = winner.GetAttributeValue(IronAttributes.BidAmount, 0);

                // Players with an unset BidAmount read as -1 here, so they join no tie even though
                // they were ranked as 0.
                var peopleTied = orderedPlayers.Where(a => a.GetAttributeValue(IronAttributes.BidAmount, -1) == firstBidAmount)
                                               .Select(a => a.EntityID).ToList();

                // A card whose ability container has no children needs no tiebreak, and the
                // top-ranked player is announced directly.
                bool hasAbility = abilities != null ? abilities.Children.Count > 0 : false;

                isTiebreak = hasAbility && peopleTied.Count != 1; //if there's an ability, and more than one tied, it's a tiebreaker       

                time = AddTimeForAnimations.FromSeconds(1, Match);
                yield return time;

                yield return new EffectPlayed() {
                    EffectMessage = new WildlingResolutionEffect() {
                        nightsWatchWon = true,
                        playerScores = playerAmts,
                        wildlingCard = wildlingCard.EntityID,
                        isTiebreak = isTiebreak
                    }
                }.Send(Match);

                if (hasAbility)
                {
                    var ability = (IronAbilityDefinition)abilities.Children.First();
                    if (isTiebreak)
                    {
                        IronPlayer player = im.GetIronThronePlayer();
                        // The Iron Throne holder reorders the single group of tied entity IDs; the
                        // picker becomes the target of NightsWatchWon, which is built with a null
                        // winner in this branch.
                        var p = (TargetPicker<EntityIDTargetResponses>)new ReorderPicker(new List<List<EntityID>> {peopleTied}, Match).WithKind("NightsWatchWonTieBreaker")
                            .WithPrompt("IronCanis.match.actions.BreakTiesHigh")
                            .WithContext(player);
                        yield return player.MakesSelection("IronCanis.match.actions.OpponentBreakTies", Match);
                        //we need to wait for the Database to come back with the message to continue the server simulation.                        
                        yield return new NightsWatchWon(ability, null, wi, Match).Targeting(p);                        
                    }
                    else
                        yield return new NightsWatchWon(ability, winner, wi, Match);                
                } 
                else
                {
                    time = AddTimeForAnimations.FromSeconds(1, Match);
                    yield return time;

                    yield return new EffectPlayed() {
                        EffectMessage = new WildlingTiebreakEffect() {
                            chosenPlayer = winner.AccountID,
                            nightsWatchWon = true
                        }
                    }.Send(Match);

                    // With no ability there is no follow-up selection, so the selection phase goes
                    // back to None.
                    yield return new ChangeAttribute<int?>(IronAttributes.SelectionPhase, SelectionPhases.None, im).Targeting(im.Playmat);
                }

                // A Night's Watch win sets WildlingIndex back to 0, the first threshold entry.
                yield return new ChangeAttribute<int?>(IronAttributes.WildlingIndex, 0, Match).Targeting(ip);
            }
            else
            {
                // Wildlings Attack Won on Bid
                IronPlayer lowestBidder = orderedPlayers.Last(); //we need at least one player (doesn't need to be the loser bidder)

                // The lowest tie is collected the same way as the top one, so players with unset
                // bids stay out of the group.
                int lastBidAmount = lowestBidder.GetAttributeValue(IronAttributes.BidAmount, 0);

                var peopleTied =
                    orderedPlayers.Where(a => a.GetAttributeValue(IronAttributes.BidAmount, -1) == lastBidAmount)
                        .Select(a => a.EntityID)
                        .ToList();



                bool hasAbility = abilities != null ? abilities.Children.Count > 0 : false;

                time = AddTimeForAnimations.FromSeconds(2, Match);
                yield return time;

                yield return new EffectPlayed() {
                    EffectMessage = new WildlingResolutionEffect() {
                        nightsWatchWon = false,
                        playerScores = playerAmts,
                        wildlingCard = wildlingCard.EntityID,
                        isTiebreak = hasAbility && peopleTied.Count != 1
                    }
                }.Send(Match);

                if (hasAbility)
                {
                    // Several players on the lowest bid let the Iron Throne holder choose;
                    // WildlingsWon then gets a null loser and reads the pick from the picker's
                    // response.
                    if (peopleTied.Count != 1)
                    {
                        IronPlayer player = im.GetIronThronePlayer();
                        var p = (TargetPicker<EntityIDTargetResponses>)new ReorderPicker(new List<List<EntityID>> {peopleTied}, Match).WithKind("WildlingsWonTieBreaker")
                            .WithPrompt("IronCanis.match.actions.BreakTiesLow")
                            .WithContext(player);
                        yield return player.MakesSelection("IronCanis.match.actions.OpponentBreakTies", Match);
                        //we need to wait for the Database to come back with the message to continue the server simulation.
                        yield return new WildlingsWon(null, abilities, orderedPlayers, wi, Match).Targeting(p);
                    }
                    else
                    {
                        yield return new WildlingsWon(lowestBidder, abilities, orderedPlayers, wi, Match);
                    }
                }
                else
                {
                    // Without ability children the lowest bidder is announced and nothing further
                    // runs for this card.
                    yield return new EffectPlayed() {
                        EffectMessage = new WildlingTiebreakEffect() {
                            chosenPlayer = lowestBidder.AccountID,
                            nightsWatchWon = false
                        }
                    }.Send(Match);
                    yield return new ChangeAttribute<int?>(IronAttributes.SelectionPhase, SelectionPhases.None, im).Targeting(im.Playmat);
                }

                // Losing lowers WildlingIndex by 2, floored at 0: an index of 5 becomes 3 and an
                // index of 1 becomes 0.
                int index = System.Math.Max(ip.GetAttributeValue(IronAttributes.WildlingIndex, 0) - 2, 0);

                yield return new ChangeAttribute<int?>(IronAttributes.WildlingIndex, index, Match).Targeting(ip);
            }

            // The resolved card leaves the deck whatever the outcome.
            yield return new Move(ip.WildlingDiscard, Match, -1).Targeting(wildlingCard);

            // An empty deck is refilled from the discard pile so the next resolution has a top
            // card to take.
            if (!ip.WildlingDeck.Children.Any())
                yield return new ShuffleBackToPile(ip.WildlingDiscard, ip.WildlingDeck, Match);

            yield return new ClearWildlingCardFromPlayers(Match);
            // The playmat's WildlingCard is reset to EntityID.Empty only after all outcome actions
            // have been yielded.
            yield return new ChangeAttribute<EntityID>(IronAttributes.WildlingCard, EntityID.Empty, Match).Targeting(ip);

            foreach (var mapNode in ip.Map.Children)
            {
                // Each map node that has a port gets a StealOrDestroyAbandonedShips action after
                // the wildling outcome.
                if (mapNode.GetAttributeValue(IronAttributes.HasPort, false))
                    yield return new StealOrDestroyAbandonedShips(Match, (IronMapNode) mapNode);
            }
        }
    }
}
