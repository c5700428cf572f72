/*
 * Applies the losing side of a wildling attack once the player who takes the worst penalty is
 * known. When built with no loser, the loser is read from the Iron Throne holder's tiebreak
 * response, that holder's selection is ended, text is built if they named another house, and the
 * general tiebreak log actions are yielded. With a loser set, the effect, tutorial event and log
 * entries are sent, and SelectionPhase is held at WildlingResolution while the card's abilities
 * run before being reset to None.
 */
using System.Collections.Generic;
using System.Linq;
using Networking.selection.messages.outgoing;
using Networking.selection.targetresponse;
using Canis.entities;
using Canis.actions;
using Canis.events;
using Canis.attributes;
using Canis.context;
using Canis.utils;
using Canis.utils.ids;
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
    public class WildlingsWon : Canis.actions.Action
    {
        /// <summary>
        /// Null when WildlingResolution left a tie to the Iron Throne holder; execute then fills it
        /// from the target response.
        /// </summary>
        IronPlayer biggestLoser;
        /// <summary>
        /// The ability container from the wildling card: child 1 runs for the loser and child 2 for
        /// everyone else, while child 0 is the one WildlingResolution passes to NightsWatchWon.
        /// </summary>
        Entity abilities;
        IronPlayer[] orderedPlayers; //all players of a match, ordered by their bid
        WildlingInfo wildlingInfo;

       

        public WildlingsWon(IronPlayer loser, Entity abilities, IronPlayer[] availablePlayers, WildlingInfo wi, Canis.Match m) : base(m)
        {
            biggestLoser = loser;
            this.abilities = abilities;            
            this.orderedPlayers = availablePlayers;
            wildlingInfo = wi;
        }

        public override IEnumerable<Action> execute() 
        {
            IronMatch im = (IronMatch) Match;
            LocalizableText tiebreakText = null;
            if (biggestLoser == null)
            {
                EntityIDTargetResponses rsp = context.GetTarget<EntityIDTargetResponses>();
                // A response without an entity ID leaves biggestLoser null, so nothing below runs.
                if (rsp.entityID != null)
                {
                    var er = (EntityListTargetResponse)rsp.targetResponses.First();
                    IronPlayer player;
                    Entity p;
                    if (er.EntityList.Any() && Match.Entities.TryGetValue(er.EntityList.First(), out p))
                    {
                        // The first ID in the reordered list is taken as the loser.
                        biggestLoser = (IronPlayer)p;
                        player = im.GetIronThronePlayer();
                        yield return player.SelectionFinished(Match);
                        // Text naming both houses is attached only when the Iron Throne holder
                        // chose a house other than their own.
                        if (player != biggestLoser)
                        {
                            var d = new TextVariables().WithObject("[tieBreaker]",
                                player.GetAttributeValue(IronAttributes.House, FamilyHouses.None).ToString())
                                .WithObject("[losingHouse]", biggestLoser.GetAttributeValue(IronAttributes.House, FamilyHouses.None).ToString());
                            tiebreakText = new LocalizableTextVariables("IronCanis.match.actions.WildingsWon", d);
                        }

                        // The whole reordered list goes to the tiebreak log together with the
                        // chosen loser's house.
                        foreach (var ab in im.gameLogManager.GeneralTieBreaking(er.EntityList.ToList(), Tracks.Wildling,
                            biggestLoser.GetAttributeValue(IronAttributes.House, FamilyHouses.None)))
                        {
                            yield return ab;
                        }
                    }
                }
            }

            if (biggestLoser != null)
            {
                yield return new EffectPlayed()
                {
                    EffectMessage = new WildlingTiebreakEffect()
                    {
                        nightsWatchWon = false,
                        chosenPlayer = biggestLoser.AccountID,
                        tieBreakingText = tiebreakText
                    }
                }.Send(Match);

                yield return IronCanis.data.TutorialCampaignEventEmitter.WildlingsWon(im);

                var ab = im.gameLogManager.WildlingAttackLose(biggestLoser.GetAttributeValue(IronAttributes.House, FamilyHouses.None), wildlingInfo.wildlingCard);
                foreach (var a in ab)
                    yield return a;

                yield return new ChangeAttribute<int?>(IronAttributes.SelectionPhase, SelectionPhases.WildlingResolution, im).Targeting(im.Playmat);

                // Everyone except the loser, still in bid order.
                var rest = orderedPlayers.Where(a => a.AccountID != biggestLoser.AccountID);

                // New first ability (Nymeria and Littlefinger)
                if(this.abilities.Children.Count > 1)
                {
                    // Child 1 runs once, with the loser as its context.
                    var loserContext = new Context(biggestLoser);
                    var ability = (IronAbilityDefinition)this.abilities.Children[1];
                    foreach (var action in ability.Run(Match, loserContext))
                        yield return action;
                }

                // Second ability

                if (this.abilities.Children.Count > 2)
                {
                    var ability = (IronAbilityDefinition)this.abilities.Children[2];
                    // A simultaneous ability runs once in this action's own context, with
                    // SimultaneousWildlingLosers listing the other players only for that run and
                    // emptied afterwards.
                    if(ability.GetAttributeValue(IronAttributes.SimultaneousWildlingLoss, false) == true)
                    {
                        yield return new ChangeAttribute<List<AccountID>>(IronAttributes.SimultaneousWildlingLosers, rest.Select(a => a.AccountID).ToList(), Match).Targeting(Match.Playmat);

                        foreach (var action in ability.Run(Match, context))
                            yield return action;

                        yield return new ChangeAttribute<List<AccountID>>(IronAttributes.SimultaneousWildlingLosers, new List<AccountID>(), Match).Targeting(Match.Playmat);
                    }
                    else
                    {
                        // Otherwise the ability runs separately for each other player, lowest
                        // IronThroneSpot first, each with their own context.
                        foreach (var player in rest.OrderBy(a => a.GetAttributeValue(IronAttributes.IronThroneSpot, 0)))
                        {
                            var playerContext = new Context(player);
                            foreach (var action in ability.Run(Match, playerContext))
                                yield return action;
                        }
                    }
                }
                // Resetting to None closes the WildlingResolution phase set above.
                yield return new ChangeAttribute<int?>(IronAttributes.SelectionPhase, SelectionPhases.None, im).Targeting(im.Playmat);        
            } 
        }
    }
}
