/*
 * Turns moments in a match into named scripted Events, but only in tutorial or campaign matches.
 * Each method checks the match mode (tutorial, campaign or both) and sometimes a board or player
 * condition, and then returns the action made by firing the named Event. When no condition is met,
 * the single-action methods return a NoopAction and the two iterator methods yield nothing, so
 * callers always get something to run. AdjacentToNeutralForce is the one method that wraps its
 * Event in map effects inside a start/stop sequence.
 */
namespace IronCanis.data
{
    using System.Collections.Generic;
    using System.Linq;
    using Canis.actions;
    using Canis.entities;
    using Canis.events;
    using Canis.messages.effect;
    using Canis.utils.ids;
    using IronCanis.data;
    using IronCanis.data.attributes;
    using IronCanis.match;
    using IronCanis.match.entities;
    using IronCanis.networking.messages.effect;
    using Canis.attributes;

    public static class TutorialCampaignEventEmitter
    {
        /// <summary>
        /// The check uses the first non-AI player in turn order (First throws if every player is
        /// AI). If that player has no House attribute, it is read as FamilyHouses.None. The Event
        /// fires only if one of that house's raid orders on the board has HasStar set.
        /// </summary>
        public static Action StarPowerRaid(IronMatch ironMatch)
        {
            if (ironMatch.IsTutorial || ironMatch.IsCampaign)
            {
                var playmat = (IronPlaymat)ironMatch.Playmat;
                var humanHouse = ironMatch.TurnOrderedPlayers.First(player => !player.IsAI).GetAttributeValue(IronAttributes.House, FamilyHouses.None);
                if (playmat.GetOrdersInPlay(humanHouse, OrderTypes.Raid).Any(a => a.GetAttributeValue(IronAttributes.HasStar, false)))
                {
                    return new Event("StarPowerRaid").Fire(ironMatch);
                }
            }
            return new NoopAction(ironMatch);
        }

        /// <summary>
        /// Fires only in tutorial matches and only for the Supply card; every other card gives a
        /// NoopAction. The card must carry an ArchID attribute because its Value is read directly.
        /// </summary>
        public static Action WesterosDeckOneResolved(IronMatch ironMatch, Entity cardDrawn)
        {
            if (ironMatch.IsTutorial)
            {
                var archetype = cardDrawn.GetAttribute<ArchetypeID>(IronAttributes.ArchID).Value;
                if (archetype == IronCanis.archetypes.cardArchs.Supply.archID)
                {
                    return new Event("SupplyResolved").Fire(ironMatch);
                }
            }
            return new NoopAction(ironMatch);
        }

        /// <summary>
        /// This is the draw-time counterpart of WesterosDeckOneResolved. Supply gives SupplyDrawn
        /// and Mustering gives MusteringDrawn; any other card, or any non-tutorial match, gives a
        /// NoopAction.
        /// </summary>
        public static Action WesterosDeckOneDraw(IronMatch ironMatch, Entity cardDrawn)
        {
            if (ironMatch.IsTutorial)
            {
                var archetype = cardDrawn.GetAttribute<ArchetypeID>(IronAttributes.ArchID).Value;
                if (archetype == IronCanis.archetypes.cardArchs.Supply.archID)
                {
                    return new Event("SupplyDrawn").Fire(ironMatch);
                }
                else if (archetype == IronCanis.archetypes.cardArchs.Mustering.archID)
                {
                    return new Event("MusteringDrawn").Fire(ironMatch);
                }
            }
            return new NoopAction(ironMatch);
        }

        /// <summary>
        /// The checks run in a fixed order and the first match returns. In tutorial matches, Clash
        /// of Kings is checked first. In both modes, the tutorial-only Last Days of Summer card is
        /// checked next. Game of Thrones comes last and picks one of two Events based on ships in
        /// ports.
        /// </summary>
        public static Action WesterosDeckTwoDraw(IronMatch ironMatch, Entity cardDrawn)
        {
            if (ironMatch.IsTutorial || ironMatch.IsCampaign)
            {
                if (ironMatch.IsTutorial)
                {
                    var archetype = cardDrawn.GetAttribute<ArchetypeID>(IronAttributes.ArchID).Value;
                    if (archetype == IronCanis.archetypes.cardArchs.ClashofKings.archID)
                    {
                        return new Event("ClashOfKingsDrawn").Fire(ironMatch);
                    }
                }

                var currentArchetype = cardDrawn.GetAttribute<ArchetypeID>(IronAttributes.ArchID).Value;
                if (currentArchetype == IronCanis.archetypes.cardArchs.TutorialLastDaysofSummerTwo.archID)
                {
                    return new Event("LastDaysOfSummerDrawn").Fire(ironMatch);
                }

                // A port counts as holding a ship if it has any child entity. Every player is
                // scanned, AI included. The result only matters for the Game of Thrones card, but
                // it is computed for any card that reaches this point.
                bool hasShip = ironMatch.TurnOrderedPlayers.Any(player =>
                    player.GetControlledPorts().Any(port => port.Children.Any()));

                if (currentArchetype == IronCanis.archetypes.cardArchs.GameofThrones.archID)
                {
                    if (hasShip)
                    {
                        return new Event("GameofThronesShipDrawn").Fire(ironMatch);
                    }
                    else
                    {
                        return new Event("GameofThronesDrawn").Fire(ironMatch);
                    }
                }
            }

            return new NoopAction(ironMatch);
        }

        /// <summary>
        /// Bids on any track other than King's Court, or bids outside a tutorial, give a
        /// NoopAction.
        /// </summary>
        public static Action BiddingOnTrack(IronMatch ironMatch, Tracks track)
        {
            if (ironMatch.IsTutorial)
            {
                if (track == Tracks.KingsCourt)
                {
                    return new Event("KingsCourtBid").Fire(ironMatch);
                }
            }
            return new NoopAction(ironMatch);
        }
        /// <summary>
        /// Apart from the mode check there is no condition, so every call in a tutorial or campaign
        /// match fires the Event.
        /// </summary>
        public static Action PostCombat(IronMatch ironMatch)
        {
            if (ironMatch.IsTutorial || ironMatch.IsCampaign)
            {
                return new Event("LastCombatCardFromHandPlayed").Fire(ironMatch);
            }

            return new NoopAction(ironMatch);
        }

        /// <summary>
        /// Like PostCombat, this fires on every call in tutorial or campaign matches.
        /// </summary>
        public static Action NoWhereToRetreat(IronMatch ironMatch)
        {
            if (ironMatch.IsTutorial || ironMatch.IsCampaign)
            {
                return new Event("NoLegalRetreat").Fire(ironMatch);
            }

            return new NoopAction(ironMatch);
        }

        public static Action AdjacentToNeutralForce(IronMatch ironMatch)
        {
            if (ironMatch.IsTutorial || ironMatch.IsCampaign)
            {
                var playmat = (IronPlaymat)ironMatch.Playmat;
                // Gathers the neighbour IDs of every node the first human player controls; a node
                // with no neighbour list counts as having none. Each ID is resolved to its entity,
                // and the neutral force there, if any, is kept. If two controlled nodes share a
                // neighbour, the same force can appear twice, but only the first entry is used.
                var neighbors = ironMatch.TurnOrderedPlayers.First(player => !player.IsAI).GetControlledNodes()
                    .SelectMany(node => node.GetAttributeValue(TCAttributes.NeighborEntities, new List<EntityID>()))
                    .Select(a => ironMatch.Entities[a])
                    .Select(node => playmat.GetNeutralForce(node))
                    .Where(a => a != null).ToList();

                if (neighbors.Any())
                {
                    // The location is the Index of the neutral force entity itself, and all three
                    // effects target it.
                    var location = neighbors.First().GetAttributeValue(IronAttributes.Index, IronNodeIndex.None);
                    // The sequence is tagged with a game-log flavour. Its Start and Stop are the
                    // first and last actions of the chain, so the pan, the region pulse, the
                    // pointer effect and the Event all fall between them, in that order.
                    var sequence = new SequenceHelper("PreferencedSequence", ironMatch);
                    sequence.Has(IronAttributes.GameLogFlavor, "AdjacentNeutralForce");
                    return new ChainedAction(ironMatch, new Action[]
                    {
                        sequence.Start(),
                        new EffectPlayed()
                        {
                            EffectMessage = new PanToLocationEffect()
                            {
                                Node = location
                            }
                        }.Send(ironMatch),
                        new EffectPlayed()
                        {
                            EffectMessage = new PulseRegionEffect()
                            {
                                Node = location
                            }
                        }.Send(ironMatch),
                        new EffectPlayed()
                        {
                            EffectMessage = new ShowDoinkerEffect()
                            {
                                Node = location
                            }
                        }.Send(ironMatch),
                        new Event("AdjacentNeutralForce").Fire(ironMatch),
                        sequence.Stop()
                    });
                }
            }

            return new NoopAction(ironMatch);
        }

        /// <summary>
        /// The drawn card is not examined, so every deck-three draw in a tutorial fires the Event.
        /// </summary>
        public static Action WesterosDeckThreeDraw(IronMatch ironMatch, Entity cardDrawn)
        {
            if (ironMatch.IsTutorial)
            {
                return new Event("WesterosDeckThreeDraw").Fire(ironMatch);
            }

            return new NoopAction(ironMatch);
        }

        /// <summary>
        /// Fires in tutorial matches only.
        /// </summary>
        public static Action WildlingsAttack(IronMatch ironMatch)
        {
            if (ironMatch.IsTutorial)
            {
                return new Event("WildlingsAttack").Fire(ironMatch);
            }

            return new NoopAction(ironMatch);
        }

        /// <summary>
        /// Fires in tutorial matches only.
        /// </summary>
        public static Action WildlingTrackIncrement(IronMatch ironMatch)
        {
            if (ironMatch.IsTutorial)
            {
                return new Event("WildlingTrackIncrement").Fire(ironMatch);
            }

            return new NoopAction(ironMatch);
        }

        /// <summary>
        /// Fires in both tutorial and campaign matches, unlike WildlingsWon, which fires only in
        /// tutorials.
        /// </summary>
        public static Action NightsWatchWon(IronMatch ironMatch)
        {
            if (ironMatch.IsTutorial || ironMatch.IsCampaign)
            {
                return new Event("NightsWatchVictory").Fire(ironMatch);
            }

            return new NoopAction(ironMatch);
        }

        public static Action WildlingsWon(IronMatch ironMatch)
        {
            if (ironMatch.IsTutorial)
            {
                return new Event("WildlingsVictory").Fire(ironMatch);
            }

            return new NoopAction(ironMatch);
        }

        /// <summary>
        /// Fires only in campaign matches, and only when the player passed in is human; an AI top
        /// bidder gives a NoopAction.
        /// </summary>
        public static Action EmitHighestBidder(IronPlayer player, IronMatch match)
        {
            if (match.IsCampaign && !player.IsAI)
            {
                return new Event("HighestWildlingBidder").Fire(match);
            }

            return new NoopAction(match);
        }

        /// <summary>
        /// Because this is an iterator, nothing is checked until the caller enumerates it. It
        /// yields exactly two actions, a pan to the raiding origin followed by the Event, and only
        /// when four conditions all hold: the match is a campaign, the destroyed order is
        /// Greyjoy's, the origin is a sea area, and the order's type list contains Support.
        /// Otherwise it yields nothing.
        /// </summary>
        public static IEnumerable<Action> ResolveRaid(Entity orderToDestroy, Entity origin, IronMatch ironMatch)
        {
            if (ironMatch.IsCampaign)
            {
                if (orderToDestroy.GetAttributeValue(IronAttributes.House, FamilyHouses.None) == FamilyHouses.Greyjoy)
                {
                    if (origin.GetAttributeValue(IronAttributes.IronType, IronTypes.None) == IronTypes.Sea)
                    {
                        if (orderToDestroy.GetAttributeValue(IronAttributes.OrderType, new List<OrderTypes>()).Contains(OrderTypes.Support))
                        {
                            var location = origin.GetAttributeValue(IronAttributes.Index, IronNodeIndex.None);

                            yield return new EffectPlayed()
                            {
                                EffectMessage = new PanToLocationEffect()
                                {
                                    Node = location
                                }
                            }.Send(ironMatch);
                            yield return new Event("RaidedGreyjoySeaSupport").Fire(ironMatch);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs lazily as an iterator. If the winner is human, it yields the house-specific win,
        /// then the generic win, then possibly a sea-support Event. If the winner is AI, it may
        /// yield SupportWin when the first human in turn order supported the winning side.
        /// </summary>
        public static IEnumerable<Action> PostCombatWinAgainstHouse(IronMatch ironMatch, FamilyHouses losingHouse, IronPlayer winner, bool attackerWon)
        {
            if (ironMatch.IsCampaign || ironMatch.IsTutorial)
            {
                if (!winner.IsAI)
                {
                    // The house enum's name is inserted into the Event name, so a losingHouse of
                    // Stark produces "CombatWin_Stark".
                    yield return new Event($"CombatWin_{losingHouse}").Fire(ironMatch);
                    yield return new Event("CombatWin").Fire(ironMatch);
                    var combat = ((IronPlaymat)ironMatch.Playmat).GetAttribute(IronAttributes.CombatInfo).Value;

                    // attackerWon decides whether the attacking or the defending support list is
                    // checked. Each support entry's location is looked up as an entity to test
                    // whether it is a sea area. The extra Event is yielded only when sea support
                    // helped win a land combat.
                    if ((attackerWon ? combat.AttackingSupport : combat.DefendingSupport).Exists(si =>
                        ironMatch.Entities[si.location].GetAttributeValue(IronAttributes.IronType, IronTypes.None) == IronTypes.Sea))
                    {
                        if (combat.GetCombatZoneEntity(ironMatch).GetAttributeValue(IronAttributes.IronType, IronTypes.None) == IronTypes.Land)
                        {
                            yield return new Event("WonSupportedBySea").Fire(ironMatch);
                        }
                    }
                }
                else
                {
                    var combat = ((IronPlaymat)ironMatch.Playmat).GetAttribute(IronAttributes.CombatInfo).Value;
                    IronPlayer humanPlayer = null;
                    foreach (var player in ironMatch.TurnOrderedPlayers)
                    {
                        if (!player.IsAI)
                        {
                            humanPlayer = player;
                            break;
                        }
                    }

                    // Supporters are matched by AccountID against the winning side's support list;
                    // support for the losing side yields nothing.
                    if (attackerWon ? combat.AttackingSupport.Exists(support => support.player == humanPlayer.AccountID) : combat.DefendingSupport.Exists(support => support.player == humanPlayer.AccountID))
                    {
                        yield return new Event("SupportWin").Fire(ironMatch);
                    }
                }
            }
        }

        /// <summary>
        /// Fires only in campaign matches, only when the source player is human, and only when the
        /// destroyed unit is Stark.
        /// </summary>
        public static Action CombatUnitDestroyed(IronMatch ironMatch, IronPlayer source, Entity target)
        {
            if (ironMatch.IsCampaign)
            {
                if (!source.IsAI)
                {
                    var targetHouse = target.GetAttributeValue(IronAttributes.House, FamilyHouses.None);
                    if (targetHouse == FamilyHouses.Stark)
                    {
                        return new Event($"UnitDestroyed_Stark").Fire(ironMatch);
                    }
                }
            }

            return new NoopAction(ironMatch);
        }

        /// <summary>
        /// Fires only in campaign matches and only when the player who stole the ships is human.
        /// </summary>
        public static Action ShipsStolenAtPort(IronMatch ironMatch, PlayerEntity source)
        {
            if (ironMatch.IsCampaign && !source.IsAI)
            {
                return new Event($"PortStolen").Fire(ironMatch);
            }

            return new NoopAction(ironMatch);
        }

        public static Action ShipsAtBlackwater(IronMatch ironMatch)
        {
            if (ironMatch.IsCampaign)
            {
                var playmat = (IronPlaymat)ironMatch.Playmat;
                var house = playmat.GetHumanPlayer().GetAttributeValue(IronAttributes.House, FamilyHouses.None);
                var orders = playmat.GetOrdersInPlay(house, OrderTypes.None);
                // Each order's Parent is taken as the node it sits on. The Event fires if any
                // order returned for the human player's house with OrderTypes.None sits on
                // Blackwater Bay.
                if (orders.Any(order => order.Parent.GetAttributeValue(IronAttributes.Index, IronNodeIndex.None) == IronNodeIndex.BlackwaterBay))
                {
                    return new Event($"ShipsAtBlackwater").Fire(ironMatch);
                }
            }

            return new NoopAction(ironMatch);
        }
    }
}
