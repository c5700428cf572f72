/*
 * Picks this AI player's answer to each selection prompt the match sends and writes that answer
 * back to the match. MakeChoice is the entry point. It first lets IsPredeterminedSelection answer
 * from player-set filters. Otherwise it dispatches on the message type and prompt ID to a
 * hand-written rule, to a helper chooser (combat cards, bidding, tie-breaking,
 * ReplaceCardToWinChoice), or to the player's DefaultRandomChoice. The alliance methods read and
 * adjust trustworthiness and agreeableness from the match's game log and random source.
 * IsAlliedWith and IsTrustworthy feed back into the move and support decisions.
 */
using Canis.attributes;
using Canis.entities;
using Canis.entities.ai;
using Canis.utils.ids;
using Canis.utils.localization;
using dwd.core.match.messages.outgoing;
using gamelib.IronCanis.entities;
using IronCanis.abilities;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match.entities;
using IronCanis.match.targetInformation;
using IronCanis.networking.messages;
using IronCanis.networking.messages.outgoing;
using IronCanis.networking.protobuf;
using Logging;
using Networking.selection.messages;
using Networking.selection.messages.outgoing;
using Networking.selection.targetinformation;
using System;
using System.Collections.Generic;
using System.Linq;
using Utils;

namespace IronCanis.match.ai {

    /// <summary>
    /// The constructor must run before any decision method, because player, match and playmat are
    /// read throughout. trustworthiness, agreeableness, Personality, Difficulty,
    /// ignoreValuableTargetStr and DontPlayOrders are read or changed here but are not assigned by
    /// this class.
    /// </summary>
    public class StandardAIProfile : AIProfile {

        /// <summary>
        /// The two casts need the match to be an IronMatch and its Playmat to be an IronPlaymat.
        /// Any other type throws InvalidCastException here instead of inside a later decision.
        /// </summary>
        public StandardAIProfile(IronPlayer ip, Canis.Match m) {
            player = ip;
            match = (IronMatch)m;
            playmat = (IronPlaymat)match.Playmat;
        }

        /// <summary>
        /// Passes this profile's player along with the text, so the match can tie each AI log line
        /// to the player who is deciding.
        /// </summary>
        public void AILog(String str) {
            match.AILog(player, str);
        }

        /// <summary>
        /// Branches are tested from top to bottom and the first match wins. A specific prompt ID
        /// therefore has to be tested before the generic SelectionWithTargetsRequired branch near
        /// the end, or that branch would take it. Most branches write exactly one response and then
        /// return.
        /// </summary>
        public override void MakeChoice(Networking.selection.messages.SelectionMessage selection,
                                        AIChoiceContext context) {
            // When this returns true, the filter path has already written the response, so
            // returning here keeps a second answer from being sent.
            if (IsPredeterminedSelection(selection)) { return; }

            // The combat card prompt is handed to AICombatCardChooser, which writes its own
            // response through the context.
            if (selection is SelectionWithTargetsRequired tswt &&
                selection.Prompt.ID == "IronCanis.match.actions.CombatResolution.CardChoice") {
                AILog("Choosing Combat Cards!");
                AICombatCardChooser cardChooser = new AICombatCardChooser(player, match);
                cardChooser.Choose(tswt, context);
                return;
            } else if (selection is SelectionWithTargetsRequired && selection.Prompt.ID == "IronCanis.match.actions.FeastForCrows.ChoosePrivateObjectiveToScore" ||
                                selection.Prompt.ID == "IronCanis.match.actions.FeastForCrows.ChoosePrivateObjectiveToScore.NoTargets") {
                player.DefaultRandomChoice(selection, context);
                return;
            } else if (selection is MoveSelectionRequired msr) {
                // In the Campaign07 scenario, a march that starts from a Port answers with a null
                // MoveChoice, so no units move from that region.
                if ((match.matchInitData as IronMatchInitData).scenarioID == "Campaign07") {
                    if (playmat.MarchInfo.Value.startingRegion.IronType() == IronTypes.Port) {
                        context.match.Write(new MoveSelection(msr.GameID, null, msr.Counter));
                        return;
                    }
                }

                // Maps a destination to the units to send there. Several move keys can add or
                // overwrite entries, but only the first entry in enumeration order is sent at the
                // end.
                Dictionary<EntityID, List<EntityID>> destinationToUnitsToMove =
                    new Dictionary<EntityID, List<EntityID>>();
                // Keeps only move keys that have at least one unit, and only when the key's first
                // unit stands in the march's starting region. Keys from other regions are ignored.
                foreach (var moveKey in msr.TargetMap.Where(moveKey =>
                    moveKey.entityIds.Any() &&
                    match.Entities[moveKey.entityIds.First()].Parent == playmat.MarchInfo.Value.startingRegion)) {

                    // None of these flags depend on the current key; they describe the starting
                    // region. lastUnit is true when exactly one battle unit counted by
                    // GetBattleUnits(start, false) remains there.
                    bool lastUnit = GetBattleUnits(playmat.MarchInfo.Value.startingRegion, false) == 1;
                    bool defensiveHoldCastleStronghold = Personality == IronAIPlayer.Types.Personality.Defensive && playmat.HasCastleOrStronghold(playmat.MarchInfo.Value.startingRegion);
                    bool holdCastleStronghold = Personality == IronAIPlayer.Types.Personality.Balanced && IsThreatened(playmat.MarchInfo.Value.startingRegion) && playmat.HasCastleOrStronghold(playmat.MarchInfo.Value.startingRegion);
                    bool marchingFromSea = playmat.MarchInfo.Value.startingRegion.IronType() == IronTypes.Sea;
                    bool holdCastleStrongholdExhausted = playmat.HasCastleOrStronghold(playmat.MarchInfo.Value.startingRegion) && player.PowerPool.Children.IsEmpty();
                    // optOut means this AI wants to keep a unit behind: a Defensive personality
                    // holding a castle or stronghold, a Balanced personality holding a threatened
                    // castle or stronghold, a march from the Sea, or a castle or stronghold held
                    // while the power pool is empty.
                    bool optOut = defensiveHoldCastleStronghold || holdCastleStronghold || marchingFromSea || holdCastleStrongholdExhausted;

                    // With only one unit left and a reason to hold, the whole key is skipped, so
                    // that unit stays in the starting region.
                    if (lastUnit && optOut) {
                        AILog("Last Unit or opting out check!");
                        continue;
                    }

                    // A key without target information has nowhere to go and is skipped. Only
                    // IronCombatTargetInformation below produces any move.
                    Networking.selection.targetinformation.TargetInformation destinationInformation = moveKey.targetInfo;
                    // If there is no move information for this destination we don't need to move
                    if (destinationInformation == null) continue;

                    if (destinationInformation is IronCombatTargetInformation destination) {
                        // Siege engines come first, then knights, then the rest. LINQ ordering is
                        // stable, so units that tie keep their TargetMap order. The strength loops
                        // below add units in this order.
                        List<Entity> unitsToMove = moveKey.entityIds.Select(entID => match.Entities[entID]).OrderByDescending(unit => unit.IronType() == IronTypes.SiegeEngine).ThenByDescending(unit => unit.IronType() == IronTypes.Knight).ToList();
                        List<Entity> validDestinations = destination.ValidTargets.Select(entID => match.Entities[entID]).ToList();
                        // drop destinations with a negative weight
                        validDestinations = validDestinations.Select(dest => dest).ToDictionary(a => a, a => GetDestinationWeight(a)).Where(a => a.Value >= 0).OrderByDescending(a => a.Value).Select(a => a.Key).ToList();
                        // Destinations are tried from highest to lowest GetDestinationWeight. The
                        // first destination that passes one of the rules below records a move and
                        // breaks out of this loop.
                        foreach (Entity destTrueEntity in validDestinations) {
                            AILog($"Checking this destination {destTrueEntity}");
                            FamilyHouses ownerHouse = GetRulingHouse(destTrueEntity);
                            bool ownedByEnemy = ownerHouse != FamilyHouses.None && ownerHouse != GetHouse();
                            bool ownedByUs = ownerHouse == GetHouse();
                            int enemyUnits = GetBattleUnits(destTrueEntity, true);
                            bool hasAtLeastOneUnit = GetBattleUnits(destTrueEntity, false) > 0;

                            // isAllied needs both a formed pact and a passing IsTrustworthy roll.
                            // IsTrustworthy uses match.Random on each call, so the same owner can
                            // count as allied for one destination and not for the next.
                            bool isAllied = ownedByEnemy && IsTrustworthy() && IsAlliedWith(match.GetPlayerFromHouse(ownerHouse).AccountID);
                            bool enemyOwnedAndUnitsOnTile = ownedByEnemy && enemyUnits > 0;

                            Entity originOrder = playmat.GetOrder(destTrueEntity);
                            // The filtered list is assigned back to unitsToMove. Siege engines
                            // dropped because of one friendly fortified destination therefore stay
                            // dropped for every later destination and for the fallback below.
                            if (ownedByUs && playmat.HasCastleOrStronghold(destTrueEntity) && originOrder != null && !originOrder.OrderTypes().Contains(OrderTypes.March)) {
                                unitsToMove = unitsToMove.Where(unit => unit.IronType() != IronTypes.SiegeEngine).ToList();
                            }

                            // A destination holding a neutral force is decided only by strength.
                            // Whatever the outcome, the later rules are never reached for that
                            // destination: it either records a move and breaks, or continues to
                            // the next destination.
                            Entity enemyForcesAtDestination = playmat.GetNeutralForce(destTrueEntity);
                            if (enemyForcesAtDestination != null) {
                                AILog("Neutral Force Move check!");
                                int targetStrength = enemyForcesAtDestination.Strength();
                                int currentStrength = playmat.GetOrder(playmat.MarchInfo.Value.startingRegion).Strength();
                                int lowestEndIndexCounter = -1;
                                // With optOut set, the loop stops one unit short so the last unit
                                // is kept out of the count. Without it, every unit may be added.
                                int endIndex = optOut ? unitsToMove.Count - 1 : unitsToMove.Count;
                                // Strength starts from the march order in the starting region, and
                                // each unit adds its own Strength, plus 4 for a siege engine.
                                // Example: order 1, target 5, units [siege engine 1, footman 1].
                                // After the first unit the total is 1+1+4=6≥5, so the index is 0.
                                // Count 2 is not 0+1, so this destination is skipped.
                                for (int moveIter = 0; moveIter < endIndex; moveIter++) {
                                    Entity unit = unitsToMove[moveIter];
                                    currentStrength += unit.Strength();
                                    if (unit.IronType() == IronTypes.SiegeEngine) {
                                        currentStrength += 4;
                                    }
                                    if (targetStrength <= currentStrength) {
                                        lowestEndIndexCounter = moveIter;
                                        break;
                                    }
                                }

                                // Only move when every unit is needed to win
                                if (lowestEndIndexCounter == -1 || unitsToMove.Count != lowestEndIndexCounter + 1) {
                                    continue;
                                }
                                destinationToUnitsToMove[destTrueEntity.EntityID] =
                                    unitsToMove.Select(ent => ent.EntityID).ToList();
                                break;
                            }

                            // For a special target that is not ours, when ignoreValuableTargetStr
                            // is set, every unit is sent without any strength test.
                            if (player.SpecialTargets().Contains(destTrueEntity) && !ownedByUs && ignoreValuableTargetStr) {
                                AILog("SpecialTargets ignore strength check!");
                                destinationToUnitsToMove[destTrueEntity.EntityID] =
                                    unitsToMove.Select(ent => ent.EntityID).ToList();
                                break;
                            }

                            // Covers an enemy-held region with enemy units, where we have no units
                            // yet and no trusted alliance. The attack goes ahead only if
                            // CanWeWinFight succeeds exactly when the last counted unit is added.
                            if (enemyOwnedAndUnitsOnTile && !hasAtLeastOneUnit && !isAllied) {
                                AILog("EnemyOwned and not attacked yet check!");
                                // The strength base is the starting region's march order, as in
                                // the neutral-force case, but here the win test is CanWeWinFight
                                // against that region rather than a plain comparison.
                                int currentStrength = playmat.GetOrder(playmat.MarchInfo.Value.startingRegion).Strength();
                                int lowestEndIndexCounter = -1;
                                int endIndex = optOut ? unitsToMove.Count - 1 : unitsToMove.Count;
                                for (int moveIter = 0; moveIter < endIndex; moveIter++) {
                                    Entity unit = unitsToMove[moveIter];
                                    // Unlike the neutral-force case, the extra 4 for a siege
                                    // engine counts only when the destination has a castle or
                                    // stronghold.
                                    currentStrength += unit.Strength() + (unit.IronType() == IronTypes.SiegeEngine && playmat.HasCastleOrStronghold(destTrueEntity) ? 4 : 0);
                                    if (CanWeWinFight(playmat.MarchInfo.Value.startingRegion, destTrueEntity, currentStrength)) {
                                        lowestEndIndexCounter = moveIter;
                                        break;
                                    }
                                }

                                // Only move when every unit is needed to win
                                if (lowestEndIndexCounter == -1 || unitsToMove.Count != lowestEndIndexCounter + 1) {
                                    continue;
                                }
                                destinationToUnitsToMove[destTrueEntity.EntityID] =
                                    unitsToMove.Select(ent => ent.EntityID).ToList();
                                break;
                            }

                            // Our own regions are not moved into by this loop; they are handled
                            // only by the supply-based fallback below.
                            if (ownedByUs) {
                                AILog("Player owned check so bypassing!");
                                continue;
                            } else {
                                AILog("Fell into the else case for movement! and were they allied? " + isAllied);
                                // Reached for empty regions, or for enemy regions without units or
                                // held by a trusted ally. Enemy regions that still have units fall
                                // through to the next destination.
                                if (!enemyOwnedAndUnitsOnTile) {
                                    // If the starting region holds a castle or stronghold and at
                                    // least one threat is counted against it, this destination is
                                    // passed over and the loop goes on to the next one.
                                    if (IsThreatenedCount(playmat.MarchInfo.Value.startingRegion) >= 1 && playmat.HasCastleOrStronghold(playmat.MarchInfo.Value.startingRegion)) {
                                        // This is too risky since threatened targets could mean death 
                                    } else {
                                        AILog($"Checking that we still want to move with {unitsToMove.Count}");
                                        // Only a single unit is moved into such a region. With
                                        // more units the loop still breaks, recording nothing,
                                        // which leaves the map empty and hands over to the
                                        // fallback.
                                        if (unitsToMove.Count == 1) {
                                            destinationToUnitsToMove[destTrueEntity.EntityID] =
                                                unitsToMove.Select(ent => ent.EntityID).ToList();
                                        }
                                        break;
                                    }
                                }
                            }
                        }

                        AILog("DestinationToUnitsToMove has a count of inside of dest check " + destinationToUnitsToMove.Count);
                        // Fallback when the rules above recorded nothing. It runs only while the
                        // shared map is still empty, so after one key records a move, later keys
                        // skip it.
                        if (destinationToUnitsToMove.IsEmpty()) {
                            if (player.IsAtSupplyLimitOrOver()) {

                                // At or over the supply limit, Medium and Hard AIs look for the
                                // first enemy region they could attack with a lone unit. As above,
                                // a group of more than one unit breaks without recording.
                                if (Difficulty == (int)IronAIPlayer.Types.Difficulty.Medium || Difficulty == (int)IronAIPlayer.Types.Difficulty.Hard) {
                                    foreach (Entity destTrueEntity in validDestinations) {
                                        FamilyHouses ownerHouse = GetRulingHouse(destTrueEntity);
                                        bool ownedByEnemy = ownerHouse != FamilyHouses.None && ownerHouse != GetHouse();
                                        int enemyUnits = GetBattleUnits(destTrueEntity, true);
                                        bool hasAtLeastOneUnit = GetBattleUnits(destTrueEntity, false) > 0;
                                        bool isAllied = ownedByEnemy && IsTrustworthy() && IsAlliedWith(match.GetPlayerFromHouse(ownerHouse).AccountID);
                                        if (ownedByEnemy && enemyUnits > 0 && !hasAtLeastOneUnit && !isAllied) {
                                            AILog("Attempting to chump attack");
                                            if (unitsToMove.Count == 1) {
                                                destinationToUnitsToMove[destTrueEntity.EntityID] = unitsToMove.Select(ent => ent.EntityID).ToList();
                                            }
                                            break;
                                        }
                                    }

                                    // A recorded attack skips to the next move key. If nothing was
                                    // recorded, the code goes on to the consolidation logic below.
                                    if (destinationToUnitsToMove.Any()) {
                                        continue;
                                    }
                                }
                            }

                            // Prefer destinations that hold a march order
                            validDestinations = validDestinations.OrderByDescending(ent => {
                                Entity destinationOrder = playmat.GetOrder(ent);
                                return destinationOrder != null && destinationOrder.OrderTypes().Contains(OrderTypes.March);
                            }).ToList();

                            // Only destinations we rule are considered. The march-order preference
                            // above was applied with a stable sort, so the weight order still
                            // holds among destinations with equal march status.
                            foreach (Entity destTrueEntity in validDestinations) {
                                if (GetRulingHouse(destTrueEntity) == GetHouse()) {
                                    int attemptToMove = -1;
                                    int endIndex = optOut ? unitsToMove.Count - 1 : unitsToMove.Count;
                                    // Tries sending 1 up to endIndex units and remembers the
                                    // largest count that passes validSupplyCheck. All values are
                                    // recomputed on each pass; only unitForceUsage changes between
                                    // passes.
                                    for (int unitForceUsage = 1; unitForceUsage < endIndex + 1; unitForceUsage++) {

                                        int currentPower = playmat.FriendlyWarPieces(GetHouse(), destTrueEntity).Count();
                                        int possibleNewPower = playmat.FriendlyWarPieces(GetHouse(), playmat.MarchInfo.Value.startingRegion).Count();
                                        int[] otherArmySizes = player.GetOtherArmySizes(playmat.MarchInfo.Value.startingRegion).ToArray();
                                        // not a great workaround but it removes the old military total so the loop can work without an issue
                                        for (int i = 0; i < otherArmySizes.Length; i++) {
                                            // Zeroes one army size equal to the destination's
                                            // current size, so that army is not counted twice once
                                            // its new size is appended. If no size matches,
                                            // nothing is removed.
                                            if (otherArmySizes[i] == currentPower) {
                                                otherArmySizes[i] = 0;
                                                break;
                                            }
                                        }

                                        // Drops the zeroed entry, along with any other
                                        // non-positive sizes, before the new sizes are appended.
                                        otherArmySizes = otherArmySizes.Where(size => size > 0).ToArray();
                                        int availableSupply = player.Attribute(IronAttributes.Supply);
                                        int possibleNewCurPower = currentPower + unitForceUsage;
                                        int possibleNewOtherPower = possibleNewPower - unitForceUsage;
                                        // prevent us from being defenseless
                                        otherArmySizes = otherArmySizes.Append(possibleNewCurPower).ToArray();
                                        // Example: 1 piece at the destination and 3 in the start
                                        // region. Sending 1 appends sizes 2 and 2. Sending 2
                                        // appends 3, but the 1 left behind is not appended,
                                        // because only remainders above 1 count as armies.
                                        if (possibleNewOtherPower > 1) {
                                            otherArmySizes = otherArmySizes.Append(possibleNewOtherPower).ToArray();
                                        }
                                        if (player.validSupplyCheck(otherArmySizes.ToList(), availableSupply)) {
                                            attemptToMove = unitForceUsage;
                                        }
                                    }

                                    // The move is recorded only when the largest count that passes
                                    // the supply check equals all remaining units. A partial move
                                    // is never sent from here.
                                    if (attemptToMove != -1 && unitsToMove.Count == attemptToMove) {
                                        destinationToUnitsToMove[destTrueEntity.EntityID] =
                                            unitsToMove.Select(ent => ent.EntityID).ToList();
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }

                AILog($"destinationToUnitsToMove with a count of {destinationToUnitsToMove.Count}");
                // Sends the first recorded destination with its units. An empty map sends a null
                // MoveChoice, which declines to move.
                if (destinationToUnitsToMove.Any()) {
                    KeyValuePair<EntityID, List<EntityID>> toClick = destinationToUnitsToMove.First();
                    MoveChoice mc = new MoveChoice() {
                        destination = toClick.Key,
                        unitsToMove = toClick.Value
                    };
                    context.match.Write(new MoveSelection(msr.GameID, mc, msr.Counter));
                } else {
                    context.match.Write(new MoveSelection(msr.GameID, null, msr.Counter));
                }

                return;
            } else if (selection is CustomChoiceRequired ccr && selection.Prompt.ID == "IronCanis.match.actions.MarchResolution.DoYouWantToLeavePower") {
                AILog("Choosing to leave power!");
                MarchInfo mi = playmat.MarchInfo.Value;
                // Index 1 is the default answer. Index 0 is sent when the starting region has a
                // supply icon and at least 3 power tokens are in the pool, when it has a power
                // icon and at least 5 tokens are in the pool, or when it holds a castle or
                // stronghold.
                int outcomeChoice = 1;

                int playerPower = player.PowerPool.Children.Count();

                if (
                    // Supply and at least 3 power
                    (mi.startingRegion.Attribute(IronAttributes.Supply) > 0 && playerPower >= 3)

                    // Power and at least 5 power
                    || (mi.startingRegion.Attribute(IronAttributes.Power) > 0 && playerPower >= 5)

                    // castle or stronghold
                    || (playmat.HasCastleOrStronghold(mi.startingRegion))
                   ) {
                    outcomeChoice = 0;
                }

                AILog("We calculated this choice for leaving power! " + outcomeChoice);
                context.match.Write(new GameCustomChoice(selection.GameID, outcomeChoice, selection.Counter));
                return;
            } else if (selection is CustomChoiceRequired ccr1 && selection.Prompt.ID == "IronCanis.match.actions.ChooseToMusterOrConsolidate") {
                AILog("Choosing to Muster or Consolidate!");
                FamilyHouses playersHouse = player.Attribute(IronAttributes.House, FamilyHouses.None);
                Entity consolidateOrder = playmat.GetOrdersInPlay(playersHouse, OrderTypes.ConsolidatePower)
                    .FirstOrDefault(order => order.Attribute(IronAttributes.HasStar, false));
                int outcomeChoice = 1;
                // Answers 0 with 10 or more pooled power tokens, or when this house's starred
                // consolidate order stands where CanMusterAt allows mustering. Otherwise it
                // answers 1.
                if (player.PowerPool.Children.Count >= 10 || (consolidateOrder != null && player.CanMusterAt(consolidateOrder.Parent))) {
                    outcomeChoice = 0;
                }

                AILog("We calculated this choice for whether to muster or consolidate " + outcomeChoice);
                context.match.Write(new GameCustomChoice(selection.GameID, outcomeChoice, selection.Counter));
                return;

            } else if (selection is CustomChoiceRequired ccr2 && selection.Prompt.ID == "IronCanis.match.actions.RavenChoice") {
                // Always answers index 1 to this prompt, with no evaluation.
                context.match.Write(new GameCustomChoice(selection.GameID, 1, selection.Counter));
                return;
            } else if (selection is CustomChoiceRequired ccr3 && selection.Prompt.ID == "IronCanis.match.actions.RavenChoice.LeaveCardOnTopOrMoveToBottom") {
                AILog("Choosing to leave wildling card on top or bottom!");
                // Next(2) returns 0 or 1 with equal chance.
                int outcomeChoice = match.Random.Next(2);
                AILog("We are randomly leaving wildling card on top or bottom " + outcomeChoice);
                context.match.Write(new GameCustomChoice(selection.GameID, outcomeChoice, selection.Counter));
                return;
            } else if (selection is CustomChoiceRequired cc && selection.Prompt.ID == "IronCanis.match.actions.Muster") {
                AILog("Choosing what to muster!");

                EntityID sourceID = cc.Source;

                // With no source entity, castlesNHolds stays 0 and unitCount stays 1. That makes
                // the siege-engine upgrade score 0 below.
                int castlesNHolds = 0;
                int unitCount = 1;
                if (sourceID != null) {
                    Entity entity = match.Entities[sourceID];
                    // Counts neighbouring regions of the source that have a castle or stronghold.
                    // A source without the neighbour attribute counts 0.
                    castlesNHolds = entity.Attribute(TCAttributes.NeighborEntities, new List<EntityID>()).Count((entID) => playmat.HasCastleOrStronghold(match.Entities[entID]));
                    unitCount = playmat.FriendlyWarPieces(GetHouse(), entity).Count();
                }

                int personalityBonus = player.aiProfile.Personality == IronAIPlayer.Types.Personality.Offensive ? 2 : 0;

                // Example at the supply limit, Offensive, one fortified neighbour, at least two
                // units: siege upgrade 10+2+2=14, knight upgrade 12, add siege engine 4+2+2=8, add
                // knight 8, add footman 15 if fewer than 6 regions are controlled (else 5), ship
                // 5. The highest score wins. The stable sort gives ties to the earlier button.
                IOrderedEnumerable<LocalizableText> orderedButtons = cc.Buttons.OrderByDescending(button => {
                    switch (button.ID) {
                        case "upgradeFootman.SiegeEngine.choice":
                            if (unitCount <= 1) {
                                return 0;
                            }
                            if (!player.IsAtSupplyLimitOrOver()) {
                                return 2 + personalityBonus;
                            }
                            return 10 + castlesNHolds * 2 + personalityBonus;
                        case "upgradeFootman.Knight.choice":
                            return player.IsAtSupplyLimitOrOver() ? 12 : 2;
                        case "addSiegeEngine.choice":
                            return 4 + castlesNHolds * 2 + personalityBonus;
                        case "addKnight.choice":
                            return player.IsAtSupplyLimitOrOver() ? 8 : 5;
                        case "addFootman.choice":
                            return player.GetControlledNodes().Count() < 6 ? 15 : 5;
                        case "addShipToPort.choice":
                            return 5;
                        default:
                            return 0;
                    }
                });

                // orderedButtons is deferred, so the scoring lambda runs again for this log loop
                // and again for First(). It reads the same state each time, so both orderings
                // match.
                foreach (LocalizableText option in orderedButtons) {
                    AILog("Ordered the mustering options like this " + (string)option);
                }

                LocalizableText chosenButton = orderedButtons.First();
                // The answer is the button's position in cc.Buttons, not in the sorted list, so it
                // is looked up again by ID.
                int outcomeChoice = Utils.ListUtil.FirstIndexOf(cc.Buttons, button => button.ID == chosenButton.ID);
                context.match.Write(new GameCustomChoice(selection.GameID, outcomeChoice, selection.Counter));
                return;
            } else if (selection is CustomChoiceRequired ccr5 && (selection.Prompt.ID == "IronCanis.match.actions.CombatResolution.Support" || selection.Prompt.ID == "IronCanis.match.actions.CombatResolution.SupportSelf")) {
                AILog("Choosing if we should support and who!");

                CombatInfo combatInfo = playmat.CombatInfo.Value;
                bool trustworthy = player.aiProfile.IsTrustworthy();
                // Alliance-based support needs a pact and a trustworthiness roll. IsAlliedWith and
                // IsTrustworthy are checked here, once per side.
                bool supportAttacker = trustworthy && IsAlliedWith(combatInfo.Attacker);
                bool supportDefender = trustworthy && IsAlliedWith(combatInfo.Defender);
                bool isSupportSelf = selection.Prompt.ID == "IronCanis.match.actions.CombatResolution.SupportSelf";
                // Without SupportSelf, the answers are 0 for the attacker, 1 for the defender and
                // 2 for neither. With SupportSelf, each is one lower, and the attacker and
                // defender choices both map to 0.
                int outcomeChoice = 0;

                if (combatInfo.Attacker == player.AccountID) {
                    AILog("Supporting attacker since it is ourself!");
                    outcomeChoice = 0;
                } else if (combatInfo.Defender == player.AccountID) {
                    AILog("Supporting Defender since it is ourself!");
                    outcomeChoice = isSupportSelf ? 0 : 1;
                } else if (supportAttacker && supportDefender) {
                    // support neither
                    outcomeChoice = isSupportSelf ? 1 : 2;
                } else if (supportAttacker) {
                    outcomeChoice = 0;
                } else if (supportDefender) {
                    outcomeChoice = isSupportSelf ? 0 : 1;
                } else {
                    // We aren't trustworthy so just pick who to support logically

                    // At this point, combatInfo.attacker and combatInfo.defender will never equal player's account id, see above checks
                    int attackerScore = match.GetPlayerEntity(combatInfo.Attacker).Attribute(IronAttributes.Score, 0);
                    int defenderScore = match.GetPlayerEntity(combatInfo.Defender).Attribute(IronAttributes.Score, 0);
                    int outcome = 0;
                    if (attackerScore > defenderScore) {
                        AILog("Choosing to support defender because they are lower!");
                        outcome = 1;
                    } else if (attackerScore == defenderScore) {
                        AILog("Choosing to support neither since they are same score!");
                        outcome = 2;
                    } else {
                        AILog("Choosing to support attacker since they are lower!");
                    }
                    outcomeChoice = isSupportSelf ? Math.Max(0, outcome - 1) : outcome;
                }
                context.match.Write(new GameCustomChoice(selection.GameID, outcomeChoice, selection.Counter));
                return;
            } else if (selection is CustomChoiceRequired ccr4 && selection.Prompt.ID == "IronCanis.match.actions.CombatResolution.UseSword") {
                AILog("Choosing to use Valyrian steel blade!");
                CombatInfo combatInfo = playmat.CombatInfo.Value;

                int valyrianUserScore;
                int valyrianUserOpponantScore;
                // Since we are in this block we know that we are already either the attacker or the defender
                if (player.AccountID == combatInfo.Attacker) {
                    valyrianUserScore = combatInfo.AttackerScore(match);
                    valyrianUserOpponantScore = combatInfo.DefenderScore(match);
                } else {
                    valyrianUserScore = combatInfo.DefenderScore(match);
                    valyrianUserOpponantScore = combatInfo.AttackerScore(match);
                }

                // Sends 1 unless the combat score is exactly one short of the opponent's (for
                // example 5 against 6), in which case it sends 0.
                int shouldWeUseIt = 1;
                // Sword swap if u win, beneficial only if we are one shy:
                int differenceForUs = valyrianUserScore - valyrianUserOpponantScore;
                AILog("Difference for us to use the sword is " + differenceForUs);
                if (differenceForUs == -1) {
                    shouldWeUseIt = 0;
                }

                context.match.Write(new GameCustomChoice(selection.GameID, shouldWeUseIt, selection.Counter));
                return;
            } else if (selection is CustomChoiceRequired ccr4a && selection.Prompt.ID == "IronCanis.match.actions.CombatResolution.Tides.UseSword") {
                AILog("Choosing to use Valyrian steel blade to Redraw Tides of Battle card!");
                CombatInfo combatInfo = playmat.CombatInfo.Value;

                int valyrianUserScore = 0;
                int valyrianUserOpponantScore = 0;
                FamilyHouses valyrianUserOpponant;
                // Since we are in this block we know that we are already either the attacker or the defender
                if (player.AccountID == combatInfo.Attacker) {
                    valyrianUserScore = combatInfo.AttackerScore(match);
                    valyrianUserOpponantScore = combatInfo.DefenderScore(match);
                    valyrianUserOpponant = combatInfo.DefenderPlayer(match).House();
                } else {
                    valyrianUserScore = combatInfo.DefenderScore(match);
                    valyrianUserOpponantScore = combatInfo.AttackerScore(match);
                    valyrianUserOpponant = combatInfo.AttackerPlayer(match).House();
                }
                // A lower fiefdom index breaks a tied combat score in that house's favour, in both
                // victor tests below.
                int valyrianUserIdx = playmat.GetFiefdomIndex(player.House());
                int valyrianOpponantIdx = playmat.GetFiefdomIndex(valyrianUserOpponant);
                int conflictStr = combatInfo.GetTidesAttr(IronAttributes.Strength, player);

                int shouldWeUseIt = 1;
                int differenceForUs = valyrianUserScore - valyrianUserOpponantScore;
                bool victor = differenceForUs > 0 || (differenceForUs == 0 && valyrianUserIdx < valyrianOpponantIdx);

                // Models the redraw by removing the current tides strength and adding 1. Example:
                // difference -1 with conflictStr 0 gives 0, which wins only if our fiefdom index
                // is lower.
                int differenceForUsPlusSword = differenceForUs - conflictStr + 1;
                bool victorPlusSword = differenceForUsPlusSword > 0 || (differenceForUsPlusSword == 0 && valyrianUserIdx < valyrianOpponantIdx);

                AILog("Difference for us to use the sword is " + differenceForUs);
                // Sends 0 only when the house is losing now and would win after the redraw. Every
                // other case sends 1.
                if (victor == false && victorPlusSword == true) {
                    shouldWeUseIt = 0;
                }

                context.match.Write(new GameCustomChoice(selection.GameID, shouldWeUseIt, selection.Counter));
                return;
            } else if (selection is CustomChoiceRequired ccr7 && selection.Prompt.ID == "IronCanis.match.actions.AThroneOfBladesAbility.Choice") {
                AILog("Choosing to use A Throne of Blades!");
                int supplyDifference = 0,
                    castleDifference = 0;

                // A castle counts 1 and a stronghold 2, with HasCastle tested first. Integer
                // division truncates, and the turn order must not be empty or this divides by
                // zero.
                int roundAvarageCastles = match.TurnOrderedPlayers.Sum(turnPlayer => turnPlayer.GetControlledNodes().Sum(node => playmat.HasCastle(node) ? 1 : playmat.HasStronghold(node) ? 2 : 0)) / match.TurnOrderedPlayers.Count;
                int ownCastles = player.GetControlledNodes().Sum(node => playmat.HasCastle(node) ? 1 : playmat.HasStronghold(node) ? 2 : 0);
                supplyDifference = player.Attribute(IronAttributes.SupplyAfterReconciliation, 0) - player.Attribute(IronAttributes.Supply, 0);
                castleDifference = ownCastles - roundAvarageCastles;

                // Offensive always sends 1, and Defensive sends 0 whenever its supply would rise.
                // Otherwise the larger of supply gain and castle lead decides, and a tie sends 2.
                // Example: castle points 14 across 4 players average 3, own 5 gives lead 2, supply
                // gain 1, so 1 is sent.
                if ((int)Personality == (int)IronAIPlayer.Types.Personality.Offensive) {
                    context.match.Write(new GameCustomChoice(selection.GameID, 1, selection.Counter));
                    return;
                }

                if (Personality == IronAIPlayer.Types.Personality.Defensive && supplyDifference > 0) {
                    context.match.Write(new GameCustomChoice(selection.GameID, 0, selection.Counter));
                    return;
                }

                if (supplyDifference > castleDifference) {
                    context.match.Write(new GameCustomChoice(selection.GameID, 0, selection.Counter));
                    return;
                } else if (castleDifference > supplyDifference) {
                    context.match.Write(new GameCustomChoice(selection.GameID, 1, selection.Counter));
                    return;
                }

                context.match.Write(new GameCustomChoice(selection.GameID, 2, selection.Counter));
                return;
            } else if (selection is CustomChoiceRequired ccr8 && selection.Prompt.ID == "IronCanis.match.actions.DarkWingsDarkWordsAbility.Choice") {
                AILog("Choosing to use Dark wings Dark words!");

                // The lambda's player parameter hides the field, so this sums pooled power over
                // every turn-ordered player. The next line uses the field again.
                int roundAvaragePower = match.TurnOrderedPlayers.Sum(player => player.PowerPool.Children.Count()) / match.TurnOrderedPlayers.Count;
                // bidScore gets 2 for holding more power than average, plus 1 for each influence
                // track where this house sits at index 0 or 1.
                int bidScore = player.PowerPool.Children.Count() > roundAvaragePower ? 2 : 0;

                if (playmat.GetIronThroneIndex(GetHouse()) < 2) { bidScore += 1; }
                if (playmat.GetFiefdomIndex(GetHouse()) < 2) { bidScore += 1; }
                if (playmat.GetKingsCourtIndex(GetHouse()) < 2) { bidScore += 1; }

                // gainPowerScore is this house's power icons minus the truncated average, plus 1
                // when 2 or fewer tokens are pooled. Example: bidScore 3 and gainPowerScore 1
                // sends 0. Equal scores send 2.
                int averagePowerIcons = match.TurnOrderedPlayers.Sum(player => player.GetControlledNodes().Sum(a => a.Attribute(IronAttributes.Power, 0))) / match.TurnOrderedPlayers.Count;
                int gainPowerScore = player.GetControlledNodes().Sum(a => a.Attribute(IronAttributes.Power, 0)) - averagePowerIcons;
                if (player.PowerPool.Children.Count <= 2) { gainPowerScore += 1; }

                if (bidScore > gainPowerScore) {
                    context.match.Write(new GameCustomChoice(selection.GameID, 0, selection.Counter));
                    return;
                } else if (gainPowerScore > bidScore) {
                    context.match.Write(new GameCustomChoice(selection.GameID, 1, selection.Counter));
                    return;
                }

                context.match.Write(new GameCustomChoice(selection.GameID, 2, selection.Counter));
                return;
            } else if (selection is CustomChoiceRequired ccr9 && selection.Prompt.ID == "IronCanis.match.actions.TyrionLannisterAbility") {
                {
                    CombatInfo combatInfo = playmat.CombatInfo.Value;

                    bool isAttacker = (player.AccountID == combatInfo.Attacker);

                    // The opponent starts as the attacker and is switched to the defender when
                    // this player is the attacker. If that opponent holds exactly one card, 0 is
                    // sent; otherwise the choice is random.
                    IronPlayer opponent = (IronPlayer)match.GetPlayerEntity(combatInfo.Attacker);

                    if (isAttacker) {
                        opponent = (IronPlayer)match.GetPlayerEntity(combatInfo.Defender);
                    }

                    if (opponent.Hand.Children.Count == 1) {
                        context.match.Write(new GameCustomChoice(selection.GameID, 0, selection.Counter));
                        return;
                    } else {
                        player.DefaultRandomChoice(selection, context);
                        return;
                    }
                }
            } else if (selection is CustomChoiceRequired ccr10 && selection.Prompt.ID == "IronCanis.match.actions.AeronDamphairAbility") {
                {
                    CombatInfo combatInfo = match.IronPlaymat.CombatInfo.Value;
                    int valyrianUserScore = 0;
                    int valyrianUserOpponantScore = 0;
                    // Since we are in this block we know that we are already either the attacker or the defender
                    if (player.AccountID == combatInfo.Attacker) {
                        valyrianUserScore = combatInfo.AttackerScore(match);
                        valyrianUserOpponantScore = combatInfo.DefenderScore(match);
                    } else {
                        valyrianUserScore = combatInfo.DefenderScore(match);
                        valyrianUserOpponantScore = combatInfo.AttackerScore(match);
                    }

                    // Takes the first child of the combat zone whose house is set and is not ours.
                    // First throws if no such child exists.
                    FamilyHouses valyrianUserOpponant = combatInfo.GetCombatZoneEntity(match).Children.First(child =>
                        (child.Attribute(IronAttributes.House, FamilyHouses.None) != FamilyHouses.None) &&
                         (child.Attribute(IronAttributes.House, FamilyHouses.None) != GetHouse()))
                        .Attribute(IronAttributes.House, FamilyHouses.None);

                    int valyrianUserFiefdomIndex = playmat.GetFiefdomIndex(GetHouse());
                    int valyrianOpponantFiefdomIndex = playmat.GetFiefdomIndex(valyrianUserOpponant);

                    // While the sword token is not routed, the house at fiefdom index 0 gets +1 on
                    // its score before the comparison.
                    bool swordUnused = !playmat.SwordToken.Attribute(IronAttributes.Routed, false);
                    if (valyrianUserFiefdomIndex == 0 && swordUnused) {
                        valyrianUserScore += 1;
                    }

                    if (valyrianOpponantFiefdomIndex == 0 && swordUnused) {
                        valyrianUserOpponantScore += 1;
                    }

                    // Sends 1 when the adjusted score already wins: ties go to the lower fiefdom
                    // index, and otherwise a strictly higher score is needed. Otherwise
                    // ReplaceCardToWinChoice decides between 0 and 1.
                    if ((valyrianUserFiefdomIndex < valyrianOpponantFiefdomIndex && (valyrianUserScore >= valyrianUserOpponantScore)) ||
                            ((valyrianUserFiefdomIndex > valyrianOpponantFiefdomIndex) && (valyrianUserScore > valyrianUserOpponantScore))) {
                        context.match.Write(new GameCustomChoice(selection.GameID, 1, selection.Counter));
                        return;
                    } else {
                        ReplaceCardToWinChoice comparison = new ReplaceCardToWinChoice(this);
                        if (comparison.Replace(false)) {
                            context.match.Write(new GameCustomChoice(selection.GameID, 0, selection.Counter));
                            return;
                        } else {
                            context.match.Write(new GameCustomChoice(selection.GameID, 1, selection.Counter));
                            return;
                        }
                    }
                }
            } else if(selection is IntChoiceRequired ic && selection.Prompt.ID == "IronCanis.abilities.ADanceWithDragons.ADWD_AeronDamphairAbility.Prompt") {
                int maximum = player.PowerPool.Children.Count();
                ReplaceCardToWinChoice comparison = new ReplaceCardToWinChoice(this);
                bool choiceSent = false;
                // Tries each amount from 1 up to the pooled power and sends the first that Replace
                // accepts. If none is accepted, 0 is sent. This branch writes exactly one answer
                // either way.
                for (int i = 1; i <= maximum; i++) {
                    if (comparison.Replace(false, i)) {
                        context.match.Write(new GameCustomChoice(selection.GameID, i, selection.Counter));
                        choiceSent = true; break;
                    }
                }
                if (!choiceSent) {
                    context.match.Write(new GameCustomChoice(selection.GameID, 0, selection.Counter));
                    return;
                }
            } else if (selection is CustomChoiceRequired ccr11 && selection.Prompt.ID == "IronCanis.match.actions.BronnAbility") {
                ReplaceCardToWinChoice comparison = new ReplaceCardToWinChoice(this);
                // Replace is called with true here, unlike the Aeron branches. Acceptance sends 0;
                // otherwise 1 is sent.
                if (comparison.Replace(true)) {
                    context.match.Write(new GameCustomChoice(selection.GameID, 0, selection.Counter));
                    return;
                } else {
                    context.match.Write(new GameCustomChoice(selection.GameID, 1, selection.Counter));
                    return;
                }
            } else if (selection is CustomChoiceRequired ccr12 && (selection.Prompt.ID == "IronCanis.abilities.WesterosAbilities.AKingBeyondtheWallAbility2" ||
                                           selection.Prompt.ID == "IronCanis.abilities.WesterosAbilities.AKingBeyondtheWallAbility0")     // choice for which house to take power from
            ) {
                List<Tuple<int, int>> houseRatings = new List<Tuple<int, int>>();

                // i counts every button, including those that match no track, so a stored index
                // always points into ccr12.Buttons.
                int i = 0;
                foreach (LocalizableText choice in ccr12.Buttons) {

                    switch (choice.ID) {
                        case string path when path.Contains("KingsCourt"):
                            int ratingKingsCourt = playmat.GetKingsCourtIndex(GetHouse());
                            houseRatings.Add(new Tuple<int, int>(i, ratingKingsCourt));
                            break;
                        case string path when path.Contains("Fiefdom"):
                            int ratingFiefdom = playmat.GetFiefdomIndex(GetHouse());
                            houseRatings.Add(new Tuple<int, int>(i, ratingFiefdom));
                            break;
                        case string path when path.Contains("IronThrone"):
                            int ratingIronThrone = playmat.GetIronThroneIndex(GetHouse());
                            houseRatings.Add(new Tuple<int, int>(i, ratingIronThrone));
                            break;
                    }

                    i++;
                }

                if (houseRatings.Any()) {
                    // Picks the button whose track has this house at the highest index. The stable
                    // sort gives ties to the earlier button. With no recognised track, the choice
                    // is random.
                    Tuple<int, int> winningChoice = houseRatings.OrderByDescending((litem) => litem.Item2).First();
                    context.match.Write(new GameCustomChoice(selection.GameID, winningChoice.Item1, selection.Counter));
                    return;
                } else {
                    player.DefaultRandomChoice(selection, context);
                    return;
                }
            } else if (selection is CustomChoiceRequired cc13 && selection.Prompt.ID == "IronCanis.match.actions.PuttotheSwordAbility.Choice") {
                AILog("Choosing to use Put to the Sword!");

                // Offensive sends 0 and Defensive sends 1. Balanced sends 1 with no stars
                // available, 0 when its score is below the truncated average, and 2 otherwise.
                if ((int)Personality == (int)IronAIPlayer.Types.Personality.Offensive) {
                    context.match.Write(new GameCustomChoice(selection.GameID, 0, selection.Counter));
                    return;
                } else if (Personality == IronAIPlayer.Types.Personality.Defensive) {
                    context.match.Write(new GameCustomChoice(selection.GameID, 1, selection.Counter));
                    return;
                } else {
                    int roundAvarageScore = match.TurnOrderedPlayers.Sum(player => player.Attribute(IronAttributes.Score, 0)) / match.TurnOrderedPlayers.Count;

                    if (player.GetStarsAvailable(GetHouse()) < 1) {
                        context.match.Write(new GameCustomChoice(selection.GameID, 1, selection.Counter));
                        return;
                    } else if (player.Attribute(IronAttributes.Score, 0) < roundAvarageScore) {
                        context.match.Write(new GameCustomChoice(selection.GameID, 0, selection.Counter));
                        return;
                    } else {
                        context.match.Write(new GameCustomChoice(selection.GameID, 2, selection.Counter));
                        return;
                    }
                }
            } else if (selection is IntChoiceRequired iPT && selection.Kind.Contains("BidOnTrack")) {
                AILog("Choosing to Bid on track " + selection.Kind);

                AIBiddingChooser bidChooser = new AIBiddingChooser(player, match);
                bidChooser.ChooseBid(iPT, context);
                return;
            } else if (selection is SelectionWithTargetsRequired swtr) {
                IronAIChoiceContext ironContext = new IronAIChoiceContext(match, player, swtr);
                // Prompts that the context can rate go through
                // StandardSelectionWithTargetsOrdering. Other non-card prompts are random, and
                // card-choice prompts are ranked by their abilities' Evaluate results.
                if (ironContext.PromptSwitcherDefined(selection.Prompt.ID)) {
                    StandardSelectionWithTargetsOrdering(swtr, ironContext);
                    return;
                } else if (swtr.TargetType != "CardChoiceKind") {
                    player.DefaultRandomChoice(selection, context);
                    return;
                } else {
                    List<KeyValuePair<EntityID, TargetInformation[]>> selections = swtr.TargetMap.ToList();
                    // The shuffle happens before the stable sort below, so equal ranks end in
                    // random order instead of map order.
                    selections.Shuffle(0, match.Random.Next());

                    List<AIChoice> choices = selections.ToDictionary(abilitySelection => abilitySelection, abilitySelection => {
                        IronAbilityDefinition ability = (IronAbilityDefinition)match.Entities[abilitySelection.Key];
                        return ability.Evaluate(context);
                    }).Values.ToList();

                    // A forced selection keeps every option, including ranks of 0 or less. An
                    // optional one keeps only positive ranks and otherwise answers with an empty
                    // response.
                    choices = swtr.Forced
                        ? choices.OrderByDescending(a => a.rank).ToList()
                        : choices.Where(a => a.rank > 0).OrderByDescending(a => a.rank).ToList();

                    AILog($"<color=green>[AI]</color> contemplating options: {string.Join(", ", choices.Select(a => a.ToString()))}");

                    if (choices.Count > 0) {
                        choices[0].SendResponse();
                        return;
                    } else {
                        context.match.Write(Outgoing.SelectionWithTargets(selection, null, new List<Networking.selection.targetresponse.TargetResponse>()));
                        return;
                    }
                }
            } else if (selection is ReorderTargetsRequired) {
                // Reorder prompts are passed to AIBiddingChooser.BreakTies, which writes the
                // order.
                AILog("Choosing to break ties!");
                AIBiddingChooser bidChooser = new AIBiddingChooser(player, match);
                bidChooser.BreakTies((ReorderTargetsRequired)selection, context);
                return;
            } else {
                // Every message that no branch above recognises gets the player's random default.
                player.DefaultRandomChoice(selection, context);
            }
        }

        /// <summary>
        /// Rates every valid target of every source with ironContext.PromptSwitcher, keeps the
        /// source whose best rank is highest, and answers with its top MinimumToSelect targets. If
        /// nothing rates, a forced prompt gets the first source with an empty list and an optional
        /// one gets a null answer.
        /// </summary>
        private void StandardSelectionWithTargetsOrdering(SelectionWithTargetsRequired swtr, IronAIChoiceContext ironContext) {
            Dictionary<EntityID, List<SimpleAIChoice>> topRankedChoices = new Dictionary<EntityID, List<SimpleAIChoice>>();

            // With DontPlayOrders set, the order-assignment prompt is answered with an empty
            // target list before any rating is done.
            if (swtr.Prompt.ID == "IronCanis.match.actions.AssignOrders") {
                if (player.aiProfile.DontPlayOrders) {
                    ironContext.match.Write(new Networking.selection.messages.outgoing.SelectionWithTargets(swtr, null, Array.Empty<Networking.selection.targetresponse.EntityListTargetResponse>()));
                    return;
                }
            }

            foreach (KeyValuePair<EntityID, TargetInformation[]> promptAIChooser in swtr.TargetMap) {
                EntityID sourceID = promptAIChooser.Key;
                TargetInformation[] abilitySelection = promptAIChooser.Value;


                // Sources not found in match.Entities, or with no target information, are skipped.
                // Only the first information block of each source is read, and it must be an
                // EntityListTargetInformation, or the cast throws.
                if (match.Entities.TryGetValue(sourceID, out Entity currentSourceEntity) && abilitySelection.Any()) {

                    EntityListTargetInformation targetInformation = (EntityListTargetInformation)abilitySelection[0];

                    List<SimpleAIChoice> generationOfChoices = new List<SimpleAIChoice>();
                    foreach (EntityID target in targetInformation.ValidTargets) {
                        Entity currentDestinationEntity = match.Entities[target];
                        SimpleAIChoice aIChoice = ironContext.PromptSwitcher(swtr.Prompt.ID, currentSourceEntity, currentDestinationEntity);
                        generationOfChoices.Add(aIChoice);
                    }

                    // Choices that PromptSwitcher returned as its default are removed, so a source
                    // with only defaults adds no entry.
                    generationOfChoices = generationOfChoices.Where(choice => { return !choice.IsDefaultChoice(); }).ToList();

                    if (generationOfChoices.Any()) {
                        // Shuffling before the stable descending sort spreads equal ranks randomly
                        // among the targets.
                        generationOfChoices.Shuffle(0, match.Random.Next());
                        IOrderedEnumerable<SimpleAIChoice> topChoices = generationOfChoices.OrderByDescending((a) => a.rank);

                        if (match.AILogging) {
                            AILog("Looping through for specific prompt: " + swtr.Prompt.ID);
                            foreach (SimpleAIChoice createdChoices in generationOfChoices) {
                                Entity investigatedEntity = match.Entities[createdChoices.target];
                                AILog(String.Format("Choice {0} with value {1}", investigatedEntity, createdChoices.rank));
                            }
                        }


                        topRankedChoices[sourceID] = topChoices.ToList();
                    }
                }
            }

            if (topRankedChoices.Any()) {
                if (match.AILogging) {
                    AILog("Final choices after evaluating for " + swtr.Prompt.ID);

                    foreach (KeyValuePair<EntityID, List<SimpleAIChoice>> possibleChoices in topRankedChoices) {
                        Entity investigatedSourceEntity = match.Entities[possibleChoices.Key];
                        foreach (SimpleAIChoice value in possibleChoices.Value) {
                            Entity investigatedDestinationEntity = match.Entities[value.target];
                            AILog(String.Format("EntityID {0} with value {1} with value {2}", investigatedSourceEntity, investigatedDestinationEntity, value.rank));
                        }
                    }
                }

                // Orders sources by their best rank. Sources with equal best ranks keep dictionary
                // enumeration order, so the first of them wins.
                KeyValuePair<EntityID, List<SimpleAIChoice>> finalChoice =
                    (from kvp in topRankedChoices
                        orderby kvp.Value.OrderByDescending(a => a.rank).First().rank descending
                        select kvp).First();

                // Takes exactly MinimumToSelect targets from the chosen source's ranked list, or
                // fewer if the list is shorter. A minimum of 0 sends an empty list.
                var info = new[] {
                    new Networking.selection.targetresponse.EntityListTargetResponse(
                        finalChoice.Value.Select(a => a.target).Take(((EntityListTargetInformation)swtr.TargetMap[finalChoice.Key][0]).MinimumToSelect).ToArray()
                    )
                };

                ironContext.match.Write(new Networking.selection.messages.outgoing.SelectionWithTargets(swtr,
                    finalChoice.Key,
                    info));
                return;
            }

            // A forced prompt with nothing rated answers with the first source and no targets. An
            // empty map only logs an error and writes nothing.
            if (swtr.Forced) {
                if (swtr.TargetMap.Any()) {
                    EntityID mapID = swtr.TargetMap.First().Key;
                    ironContext.match.Write(new Networking.selection.messages.outgoing.SelectionWithTargets(swtr,
                        mapID,
                        new List<Networking.selection.targetresponse.TargetResponse> {
                            new Networking.selection.targetresponse.EntityListTargetResponse(Array.Empty<EntityID>())
                        }));
                } else {
                    Debug.LogError("AI received a selectionWithTargets with an empty TargetMap " + swtr);
                }
                return;
            }

            ironContext.match.Write(new Networking.selection.messages.outgoing.SelectionWithTargets(swtr,
                null,
                new List<Networking.selection.targetresponse.TargetResponse>()));
        }

        public override void StartOfRoundAllianceTrigger() {
            // Next(100) gives 0–99. Below 25, trustworthiness drops by 1; 25–49 drops it by 3;
            // 50–74 raises it by 1; 75–99 leaves it unchanged. Each drop is floored at 0.
            int randScale = match.Random.Next(100);
            if (randScale >= 25) {
                if (randScale < 50) {
                    trustworthiness = Math.Max(trustworthiness - 3, 0);
                } else if (randScale < 75) {
                    trustworthiness += 1;
                }
                return;
            }

            trustworthiness = Math.Max(trustworthiness - 1, 0);
        }

        public override void VPAllianceTrigger(int amt) {
            // A value of 5 lowers trustworthiness by 2 and 6 lowers it by 8, both floored at 0.
            // Any other value changes nothing.
            switch (amt) {
                case 5:
                    trustworthiness = Math.Max(trustworthiness - 2, 0);
                    break;
                case 6:
                    trustworthiness = Math.Max(trustworthiness - 8, 0);
                    break;
            }
        }

        public override bool HadAllianceBroken(AccountID acctID) {
            // True when any log marks a broken alliance or support pact between this player and
            // acctID, whichever side requested it. Logs without a flavor read as AcceptSupport and
            // never match.
            return match.gameLogManager.getLogs().Any(log => {
                string gameLogFlavor = log.GetAttributeValue<string>(IronAttributes.GameLogFlavor, "AcceptSupport");
                bool allianceBrokenOrSupport = gameLogFlavor == "AlliancePactBroken" || gameLogFlavor == "SupportPactBroken";
                AccountID requester = log.GetRequester();
                AccountID receiver = log.GetReceiver();
                bool counterpart = (requester == player.AccountID && receiver == acctID) ||
                                   (requester == acctID && player.AccountID == receiver);
                return allianceBrokenOrSupport && counterpart;
            });
        }

        public override bool IsAlliedWith(AccountID acctID) {
            // Counts an AlliancePactFormed log between the two players, in either direction,
            // unless a broken-pact log carries the same ID as that formed log.
            return match.gameLogManager.getLogs().Any(log => {
                string gameLogFlavor = log.GetAttributeValue<string>(IronAttributes.GameLogFlavor, "AcceptSupport");
                bool allianceFormedOrSupportFormed = gameLogFlavor == "AlliancePactFormed";
                AccountID requester = log.GetRequester();
                AccountID receiver = log.GetReceiver();
                bool counterpart = (requester == player.AccountID && receiver == acctID) ||
                                   (requester == acctID && player.AccountID == receiver);
                int logID = log.GetID();
                bool allianceBrokenOrSupport = match.gameLogManager.getLogs().Any(innerLog => {
                    string gameLogFlavorInner = innerLog.GetAttributeValue<string>(IronAttributes.GameLogFlavor, "AcceptSupport");
                    return (gameLogFlavorInner == "AlliancePactBroken" || gameLogFlavorInner == "SupportPactBroken") && logID == innerLog.GetID();
                });
                return allianceFormedOrSupportFormed && counterpart && !allianceBrokenOrSupport;
            });
        }

        public override int GetAgreeableness(AccountID requester) {
            // Collects rejections of this player's requests by requester, only from rounds no
            // later than the current agreeableness value, newest first.
            IOrderedEnumerable<GameLogMessage> logsWhereNo = match.gameLogManager.getLogs().Where(log => {
                string gameLogFlavor = log.GetAttributeValue<string>(IronAttributes.GameLogFlavor, "AcceptSupport");
                bool reject = gameLogFlavor == "RejectSupport" || gameLogFlavor == "RejectAlliance";
                bool counterpart = log.GetReceiver() == requester && player.AccountID == log.GetRequester();
                bool roundingDecay = log.GetRound() <= agreeableness;
                return reject && counterpart && roundingDecay;
            }).OrderByDescending(a => a.GetRound());

            // The newest such rejection round plus 3 becomes a floor. Example: agreeableness 4 and
            // a rejection in round 2 give max(4, 5)=5. No rejection leaves agreeableness
            // unchanged.
            int lastRoundsDecay = logsWhereNo.Any() ? logsWhereNo.First().GetRound() + 3 : 0;

            return Math.Max(agreeableness, lastRoundsDecay);
        }

        public override bool IsTrustworthy() {

            // Adds 0–3 from match.Random to the playmat's OnTurn value. Example: OnTurn 2 against
            // trustworthiness 4 passes only on rolls of 2 or 3, half the time. A lower
            // trustworthiness makes the check easier to pass.
            int onTurn = match.Playmat.Attribute(TCAttributes.OnTurn, 0);
            int trustValue = match.Random.Next(4);
            return onTurn + trustValue >= trustworthiness;
        }

        protected bool IsPredeterminedSelection(SelectionMessage selection) {
            // Only the first valid filter's attributes are used. With no filter, or a filter with
            // no attributes, this returns false and MakeChoice evaluates normally.
            IEnumerable<SelectionFilter> filters = player.playerSelectionFilter.GetValidAISelectionfilter(selection);
            List<IAttribute> aiFilterInfo = new List<IAttribute>();
            if (filters.Any()) {
                aiFilterInfo = filters.First().GetAttributes(selection).ToList();
            }

            if (aiFilterInfo.IsEmpty()) {
                return false;
            }

            switch (selection) {
                case SelectionWithTargetsRequired tswt: {

                        // Player has given a specific choice:
                        EntityID ogHintForSelector = GetEntityIDAttr(aiFilterInfo, IronAttributes.FilterSelectionStepOne);

                        EntityID playerHintForChoice = GetEntityIDAttr(aiFilterInfo, IronAttributes.FilterSelectionStepTwo);

                        EntityID ogForceForSelector = GetEntityIDAttr(aiFilterInfo, IronAttributes.ForceSelectionStepOne);

                        EntityID playerForceForChoice = GetEntityIDAttr(aiFilterInfo, IronAttributes.ForceSelectionStepTwo);

                        bool hintFilterDone = GetBoolAttr(aiFilterInfo, IronAttributes.FilterDone);
                        bool forceFilterDone = GetBoolAttr(aiFilterInfo, IronAttributes.ForceDone);

                        // A hint takes precedence over a force, both for the source (step one) and
                        // for the chosen target (step two). EntityID.Empty marks an attribute that
                        // is absent.
                        EntityID selector = ogHintForSelector != EntityID.Empty
                            ? ogHintForSelector
                            : ogForceForSelector;

                        EntityID pickChoice = playerHintForChoice != EntityID.Empty
                            ? playerHintForChoice
                            : playerForceForChoice;
                        // A finished hint or force answers with no source and an empty target
                        // list.
                        if (hintFilterDone || forceFilterDone) {
                            match.Write(Networking.selection.messages.outgoing.Outgoing.SelectionWithTargets(selection, null, new List<Networking.selection.targetresponse.TargetResponse>()));
                            return true;
                        }

                        if (pickChoice != EntityID.Empty) {

                            // With IgnoreFirst set, the filter's source is replaced by the map's
                            // first key, and the chosen target is sent for that key.
                            if (tswt.IgnoreFirst) {
                                KeyValuePair<EntityID, TargetInformation[]> firstEntityId = tswt.TargetMap.First();
                                selector = firstEntityId.Key;
                            }

                            Networking.selection.targetresponse.EntityListTargetResponse list = new Networking.selection.targetresponse.EntityListTargetResponse(Utils.ListUtil.Only(pickChoice));
                            match.Write(Networking.selection.messages.outgoing.Outgoing.SelectionWithTargets(selection, selector, Utils.ListUtil.Only(list)));
                            return true;

                        } else if (selector != EntityID.Empty && tswt.TargetMap.TryGetValue(selector, out TargetInformation[] infoBlocks)) {
                            if (infoBlocks.Any()) {
                                Networking.selection.targetinformation.EntityListTargetInformation choices = (Networking.selection.targetinformation.EntityListTargetInformation)infoBlocks.First();
                                Networking.selection.targetresponse.EntityListTargetResponse list = new Networking.selection.targetresponse.EntityListTargetResponse(new EntityID[] { choices.ValidTargets.First() });
                                match.Write(Networking.selection.messages.outgoing.Outgoing.SelectionWithTargets(selection, selector, Utils.ListUtil.Only(list)));
                                return true;
                            } else {
                                match.Write(Networking.selection.messages.outgoing.Outgoing.SelectionWithTargets(selection, selector, Array.Empty<Networking.selection.targetresponse.TargetResponse>()));
                                return true;
                            }
                        } else {
                            return false;
                        }
                    }
                case IronCanis.networking.messages.MoveSelectionRequired msr: {
                        // Player has given a specific choice:
                        EntityID ogHintForSelector = GetEntityIDAttr(aiFilterInfo, IronAttributes.FilterSelectionStepOne);

                        EntityID playerHintForChoice = GetEntityIDAttr(aiFilterInfo, IronAttributes.FilterSelectionStepTwo);

                        EntityID ogForceForSelector = GetEntityIDAttr(aiFilterInfo, IronAttributes.ForceSelectionStepOne);

                        EntityID playerForceForChoice = GetEntityIDAttr(aiFilterInfo, IronAttributes.ForceSelectionStepTwo);

                        bool hintFilterDone = GetBoolAttr(aiFilterInfo, IronAttributes.FilterDone);
                        bool forceFilterDone = GetBoolAttr(aiFilterInfo, IronAttributes.ForceDone);
                        EntityID selector = ogHintForSelector != EntityID.Empty
                            ? ogHintForSelector
                            : ogForceForSelector;

                        EntityID pickChoice = playerHintForChoice != EntityID.Empty
                            ? playerHintForChoice
                            : playerForceForChoice;
                        if (hintFilterDone || forceFilterDone) {
                            match.Write(new IronCanis.networking.messages.outgoing.MoveSelection(msr.GameID, null, msr.Counter));
                            return true;
                        }

                        // Both a source and a target are needed. The source becomes the only unit
                        // to move and the target becomes the destination.
                        if (selector != EntityID.Empty && pickChoice != EntityID.Empty) {
                            MoveChoice mc = new MoveChoice {
                                unitsToMove = Utils.ListUtil.Only(selector).ToList(),
                                destination = pickChoice
                            };

                            match.Write(new IronCanis.networking.messages.outgoing.MoveSelection(msr.GameID, mc, msr.Counter));
                            return true;
                        } else {
                            return false;
                        }
                    }
                case Networking.selection.messages.IntChoiceRequired icr: {
                        int hintForInt = GetIntAttr(aiFilterInfo, IronAttributes.FilterIntChoice);
                        int forceForInt = GetIntAttr(aiFilterInfo, IronAttributes.ForceIntChoice);
                        if (hintForInt != -1) {
                            // The value is capped at icr.amount but not at zero. -1 is read as
                            // absent, so a stored -1 falls through to the force value.
                            int intChoice = Math.Min(hintForInt, icr.amount);
                            match.Write(new dwd.core.match.messages.outgoing.GameCustomChoice(icr.GameID, intChoice, icr.GetCounter()));
                            return true;
                        }

                        if (forceForInt != -1) {
                            int intChoice = Math.Min(forceForInt, icr.amount);
                            match.Write(new dwd.core.match.messages.outgoing.GameCustomChoice(icr.GameID, intChoice, icr.GetCounter()));
                            return true;
                        }
                        return false;
                    }
                case Networking.selection.messages.CustomChoiceRequired ccr: {
                        int hintForInt = GetIntAttr(aiFilterInfo, IronAttributes.FilterIntChoice);
                        int forceForInt = GetIntAttr(aiFilterInfo, IronAttributes.ForceIntChoice);
                        // Unlike the integer prompt, custom choices send the hinted or forced
                        // index without any bound check.
                        if (hintForInt != -1) {
                            match.Write(new dwd.core.match.messages.outgoing.GameCustomChoice(ccr.GameID, hintForInt, ccr.GetCounter()));
                            return true;
                        }

                        if (forceForInt != -1) {
                            match.Write(new dwd.core.match.messages.outgoing.GameCustomChoice(ccr.GameID, forceForInt, ccr.GetCounter()));
                            return true;
                        }
                        return false;
                    }
            }

            return false;
        }

        /// <summary>
        /// Returns the value of the first attribute whose name matches the key, cast to EntityID.
        /// Returns EntityID.Empty when no attribute matches.
        /// </summary>
        private EntityID GetEntityIDAttr(List<IAttribute> attrs, AttributeDefinition<EntityID> attrToFind) {
            foreach (IAttribute attr in attrs) {
                if (attr.Name == attrToFind.Key) {
                    return (EntityID)attr.Value;
                }
            }
            return EntityID.Empty;
        }

        /// <summary>
        /// Returns -1 when no attribute matches, which the callers treat as no choice given.
        /// </summary>
        private int GetIntAttr(List<IAttribute> attrs, AttributeDefinition<int?> attrToFind) {
            foreach (IAttribute attr in attrs) {
                if (attr.Name == attrToFind.Key) {
                    return (int)attr.Value;
                }
            }
            return -1;
        }

        /// <summary>
        /// Returns false when no attribute matches, so an absent flag means the filter is not done.
        /// </summary>
        private bool GetBoolAttr(List<IAttribute> attrs, AttributeDefinition<bool?> attrToFind) {
            foreach (IAttribute attr in attrs) {
                if (attr.Name == attrToFind.Key) {
                    return (bool)attr.Value;
                }
            }
            return false;
        }
    }
}
