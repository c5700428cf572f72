/*
 * Answers the match's selection prompts for an AI player by checking which objectives the player
 * holds and how much each is worth, and hands any prompt it does not handle to StandardAIProfile.
 * MakeChoice matches the prompt's type and ID, picks an answer and writes exactly one response
 * message to the match. GetScoreForObjective reads the point value of an objective for the
 * player's house. HasObjectiveWithTag and ValueOfObjective build on that score, and most branches
 * use them to weigh objectives, bids, muster buttons and moves. The constructor sets the player,
 * match and playmat fields that every branch reads, so it must run before any choice is made.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Canis.attributes;
using Canis.entities;
using Canis.entities.ai;
using Canis.utils.ids;
using Canis.utils.localization;
using dwd.core.match.messages.outgoing;
using IronCanis.abilities;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match;
using IronCanis.match.entities;
using IronCanis.match.targetInformation;
using IronCanis.networking.messages;
using IronCanis.networking.messages.outgoing;
using IronCanis.networking.protobuf;
using Networking.selection.messages;
using Networking.selection.messages.outgoing;
using Networking.selection.targetinformation;
using Networking.selection.targetresponse;
using Utils;
using IronEntityExtensions = gamelib.IronCanis.entities.IronEntityExtensions;

namespace IronCanis.match.ai
{
    /// <summary>
    /// Extends StandardAIProfile. Every case this class does not recognise falls through to the
    /// base profile's logic.
    /// </summary>
    public class AFFCAIProfile : StandardAIProfile
    {
        /// <summary>
        /// The match is cast to IronMatch and its Playmat to IronPlaymat. Either cast throws
        /// InvalidCastException if the runtime type differs, so this profile only works with those
        /// match types.
        /// </summary>
        public AFFCAIProfile(IronPlayer ip, Canis.Match m) : base(ip,m)
        {
            this.player = ip;
            this.match = (IronMatch)m;
            this.playmat = (IronPlaymat)this.match.Playmat;
            distanceScalar = 3;
        }

        /// <summary>
        /// Switch cases are tested in order and the first pattern whose guard passes handles the
        /// prompt. Each handled path writes one response to the match or delegates to
        /// base.MakeChoice.
        /// </summary>
        public override void MakeChoice(SelectionMessage selection, AIChoiceContext context)
        {
            // Predetermined selections are left alone and no response is written from here.
            if (IsPredeterminedSelection(selection))
            {
                return;
            }
            switch (selection)
            {
                // Only the first entry of the target map is read. First() throws if the map is
                // empty, and the cast below throws if that entry is not reveal-list information.
                case SelectionWithTargetsRequired targetsRequired when targetsRequired.Prompt.ID == "IronCanis.match.actions.FeastForCrows.FeastForCrowsSetup":
                {
                    // Get the private objective for the player
                    var privateObjective = targetsRequired.TargetMap.First();

                    var informations = (RevealEntityListTargetInformation)privateObjective.Value.First();
                    // Valid objectives are ranked by ValueOfObjective, highest first. Because
                    // OrderByDescending is a stable sort, tied objectives keep their original
                    // order.
                    var sortedTargets = informations.ValidTargets.OrderByDescending(targetID => ValueOfObjective(match.Entities[targetID]));
                    
                    // The top three are kept. If fewer than three targets are valid, all of them
                    // are sent.
                    var responses = new[] { new EntityListTargetResponse(sortedTargets.Take(3)) };
                    
                    match.Write(new SelectionWithTargets(targetsRequired, targetsRequired.TargetMap.First().Key, responses));
                    break;
                }
                // Handles every int prompt whose Kind contains "BidOnTrack". The two flags pick
                // one of three bidding strategies below, and if neither flag is set the generic
                // bidding chooser is used.
                case IntChoiceRequired intResponse when intResponse.Kind.Contains("BidOnTrack"):
                {
                    // wantsToBetHighForReward leads to a full or computed high bid.
                    // notRequiredToBetHigh leads to a bid of zero.
                    bool wantsToBetHighForReward = false;
                    bool notRequiredToBetHigh = false;
                    switch (intResponse.Kind)
                    {
                        case "BidOnTrackIronThrone":
                            // HasObjectiveWithTag only counts objectives that score above zero for
                            // this house, so objectives worth nothing to the player never change
                            // the bid.
                            if (HasObjectiveWithTag(AFFCObjectiveTags.OwnIronThrone))
                            {
                                wantsToBetHighForReward = true;
                            }
                            else if (HasObjectiveWithTag(AFFCObjectiveTags.OwnValyrianSteelBlade) || HasObjectiveWithTag(AFFCObjectiveTags.OwnMessengerRaven))
                            {
                                notRequiredToBetHigh = true;
                            }

                            break;
                        
                        case "BidOnTrackFiefdom":
                            if (HasObjectiveWithTag(AFFCObjectiveTags.OwnValyrianSteelBlade))
                            {
                                wantsToBetHighForReward = true;
                            }
                            else if (HasObjectiveWithTag(AFFCObjectiveTags.OwnMessengerRaven))
                            {
                                notRequiredToBetHigh = true;
                            }
                            break;
                        
                        // Any Kind not listed here leaves both flags false and goes to the generic
                        // chooser.
                        case "BidOnTrackKingsCourt":
                            if (HasObjectiveWithTag(AFFCObjectiveTags.OwnMessengerRaven))
                            {
                                wantsToBetHighForReward = true;
                            }
                            else
                            {
                                wantsToBetHighForReward = false;
                            }
                            break;
                    }

                    if (wantsToBetHighForReward)
                    {
                        // Only Hard difficulty trims the high bid. Lower difficulties bid the full
                        // amount offered.
                        if (Difficulty == (int)IronAIPlayer.Types.Difficulty.Hard)
                        {
                            // bidAmount starts at intResponse.amount. It is lowered only when no
                            // opponent holds more power tokens than that amount.
                            var bidAmount = intResponse.amount;

                            // Opponents are all turn-ordered players except this account.
                            var players = match.TurnOrderedPlayers.Where(p => p.AccountID != player.AccountID)
                                .ToList();

                            var playerIronThroneIndex = playmat.GetIronThroneIndex(player.ourHouse);

                            // If any opponent holds more tokens than bidAmount, the full amount is
                            // bid.
                            if (!players.Exists(p => p.PowerPool.Children.Count > bidAmount))
                            {
                                // Example: amount 8 and opponents holding 3, 5 and 5 tokens give
                                // max 5. If both players holding 5 have a lower Iron Throne index
                                // than this player, the bid is 5. Otherwise it is Math.Min(8, 6) =
                                // 6.
                                var max = players.Select(a => a.PowerPool.Children.Count).Max();
                                if (players.Where(a => a.PowerPool.Children.Count == max).ToList()
                                    .TrueForAll(player =>
                                    {
                                        // The lambda parameter here shadows the player field, so
                                        // this line reads each opponent's House attribute, not
                                        // this AI's house.
                                        var ownerHouse = player
                                            .GetAttributeValue(IronAttributes.House,
                                                FamilyHouses.None);
                                        // A top holder only counts as beaten on a tie when its
                                        // Iron Throne index is strictly lower than this player's
                                        // index.
                                        return playmat.GetIronThroneIndex(ownerHouse) <
                                               playerIronThroneIndex;
                                    }))
                                {
                                    bidAmount = max;
                                }
                                else
                                {
                                    // Math.Min keeps the bid from ever going above the amount the
                                    // prompt offered.
                                    bidAmount = Math.Min(bidAmount, max + 1);
                                }
                            }

                            context.match.Write(new GameCustomChoice(intResponse.GameID, bidAmount,
                                intResponse.Counter));
                        }
                        else
                        {
                            context.match.Write(new GameCustomChoice(intResponse.GameID, intResponse.amount,
                                intResponse.Counter));
                        }
                        
                    }
                    else if (notRequiredToBetHigh)
                    {
                        // Bids zero when another held objective makes winning this track
                        // unnecessary.
                        context.match.Write(new GameCustomChoice(intResponse.GameID, 0,
                            intResponse.Counter));
                    }
                    else
                    {
                        // Arryn halves the generic bid using integer division, so 5 becomes 2 and
                        // 1 becomes 0.
                        AIBiddingChooser bidding = new AIBiddingChooser(player, match);
                        var bidAmount = bidding.GetBidAmount(intResponse);
                        if (GetHouse() == FamilyHouses.Arryn)
                        {
                            bidAmount /= 2;
                        }
                        context.match.Write(new GameCustomChoice(intResponse.GameID, bidAmount,
                            intResponse.Counter));
                    }
                    break;
                }
                // Builds a weight for each muster button that serves a held objective and ignores
                // buttons with no matching objective.
                case CustomChoiceRequired customChoice when selection.Prompt.ID== "IronCanis.match.actions.Muster":
                    AILog("Choosing what to muster for AFFC!");
                    Dictionary<string, int> possibleChoiceWeights = new Dictionary<string, int>();
                    foreach (LocalizableText button in customChoice.Buttons)
                    {
                        switch (button.ID)
                        {
                            // Upgrading a footman scores 10 and adding a knight scores 5, so when
                            // both are offered the upgrade wins on knight objectives.
                            case "upgradeFootman.Knight.choice":
                                if (HasObjectiveWithTag(AFFCObjectiveTags.MostKnights))
                                {
                                    possibleChoiceWeights.Add(button.ID, 10);
                                }

                                break;
                            
                            case "addKnight.choice":
                                if (HasObjectiveWithTag(AFFCObjectiveTags.MostKnights))
                                {
                                    possibleChoiceWeights.Add(button.ID, 5);
                                }

                                break;
                            
                            // Each of the port, ship and sea objectives adds 5, for a total
                            // between 5 and 15. With all three tags held, 15 beats the knight
                            // upgrade's 10.
                            case "addShipToPort.choice":
                                var totalWeight = 0;
                                if (HasObjectiveWithTag(AFFCObjectiveTags.MostPorts)) totalWeight += 5;
                                if (HasObjectiveWithTag(AFFCObjectiveTags.MostShips)) totalWeight += 5;
                                if (HasObjectiveWithTag(AFFCObjectiveTags.MostSeas)) totalWeight += 5;
                                if (totalWeight > 0)
                                {
                                    possibleChoiceWeights.Add(button.ID, totalWeight);
                                }
                                break;
                        }
                    }

                    // The highest weight wins. Ties go to the button added first, which is the
                    // earlier button in customChoice.Buttons, because the sort is stable. If no
                    // button gained weight, the base profile decides.
                    if (possibleChoiceWeights.Any())
                    {
                        var chosenButton = possibleChoiceWeights.OrderByDescending(a => a.Value).First().Key;
                        // The response carries the chosen button's position in Buttons, not its
                        // ID.
                        var buttonIndex = customChoice.Buttons.FirstIndexOf(button => button.ID == chosenButton);
                        context.match.Write(new GameCustomChoice(selection.GameID, buttonIndex,
                            selection.Counter));
                    }
                    else
                    {
                        base.MakeChoice(selection, context);
                    }
                    break;
                // Sends the first valid target that is a Port, but only when the player holds a
                // ports objective. Otherwise the base profile picks.
                case SelectionWithTargetsRequired targetsRequired when targetsRequired.Prompt.ID == "IronCanis.match.actions.Muster.MusterInSeaChoice":
                {
                    var firstSelection = targetsRequired.TargetMap.First();
                    foreach (var targetable in ((EntityListTargetInformation)firstSelection.Value.First()).ValidTargets)
                    {
                        if (match.Entities[targetable].GetAttributeValue(IronAttributes.IronType, IronTypes.None) ==
                            IronTypes.Port &&
                            HasObjectiveWithTag(AFFCObjectiveTags.MostPorts))
                        {
                            var responses4 = new[]
                            {
                                new EntityListTargetResponse(targetable.Only())
                            };
                    
                            match.Write(new SelectionWithTargets(targetsRequired, targetsRequired.TargetMap.First().Key, responses4));
                            // Returns right after writing so the base handler below does not send
                            // a second response.
                            return;
                        }
                    }
                    base.MakeChoice(selection, context);
                    break;
                }
                    
                // Scores the objective with the highest raw point value for this house. Unlike
                // setup, this uses GetScoreForObjective rather than ValueOfObjective. First()
                // throws if there are no valid targets.
                case SelectionWithTargetsRequired targetsRequired when targetsRequired.Prompt.ID == "IronCanis.match.actions.FeastForCrows.ChoosePrivateObjectiveToScore":
                {
                    // Get the private objective for the player
                    var privateObjective = targetsRequired.TargetMap.First();

                    var informations = (EntityListTargetInformation)privateObjective.Value.First();
                    var sortedTargets = informations.ValidTargets.OrderByDescending(targetID => GetScoreForObjective(match.Entities[targetID]));
                    
                    var responses = new[] { new EntityListTargetResponse(new [] { sortedTargets.First() }) };
                    
                    match.Write(new SelectionWithTargets(targetsRequired, targetsRequired.TargetMap.First().Key, responses));
                    break;
                }
                
                // Both abilities give up an objective, and the least valuable one by
                // ValueOfObjective is chosen (ascending sort).
                case SelectionWithTargetsRequired targetsRequired when targetsRequired.Prompt.ID == "IronCanis.match.actions.AFFC_ShiftingAmbitionsAbility" || targetsRequired.Prompt.ID == "IronCanis.match.actions.AFFC_NewInformationAbility":
                {
                    // Get the private objective for the player
                    var privateObjective = targetsRequired.TargetMap.First();

                    var informations = (EntityListTargetInformation)privateObjective.Value.First();
                    var buryingObjective = informations.ValidTargets.OrderBy(targetID => ValueOfObjective(match.Entities[targetID]));

                    var responses2 = new[]
                        {new EntityListTargetResponse(new[] {buryingObjective.First()})};
                    
                    match.Write(new SelectionWithTargets(targetsRequired, targetsRequired.TargetMap.First().Key, responses2));
                    break;
                }
                // The second prompt of the same ability takes the most valuable objective instead.
                case SelectionWithTargetsRequired targetsRequired when targetsRequired.Prompt.ID == "IronCanis.match.actions.AFFC_ShiftingAmbitionsAbility.Prompt2":
                {
                    var privateObjective = targetsRequired.TargetMap.First();

                    var informations = (EntityListTargetInformation)privateObjective.Value.First();
                    var choices = informations.ValidTargets.OrderByDescending(targetID => ValueOfObjective(match.Entities[targetID]));

                    var responses2 = new[]
                        {new EntityListTargetResponse(new[] {choices.First()})};
                    
                    match.Write(new SelectionWithTargets(targetsRequired, targetsRequired.TargetMap.First().Key, responses2));
                    break;
                }
                // The answer is choice 1 when the playmat's WildlingIndex is below 4, and choice 0
                // otherwise. A missing attribute reads as 0 and so gives choice 1.
                case CustomChoiceRequired customChoice when selection.Prompt.ID == "IronCanis.match.actions.AFFC_TheBurdenofPowerAbility.Choice":
                    var burdenChoice = 0;
                    if (playmat.GetAttributeValue(IronAttributes.WildlingIndex, 0) < 4)
                    {
                        burdenChoice = 1;
                    }

                    context.match.Write(new GameCustomChoice(selection.GameID, burdenChoice, selection.Counter));
                    break;
                // A land objective always answers 0. Otherwise only Arryn gets a custom answer and
                // every other house uses the base profile.
                case CustomChoiceRequired customChoice when selection.Prompt.ID == "IronCanis.match.actions.MarchResolution.DoYouWantToLeavePower":
                    if (HasObjectiveWithTag(AFFCObjectiveTags.MostLand))
                    {
                        context.match.Write(new GameCustomChoice(selection.GameID, 0,
                            selection.Counter));
                    }
                    else
                    {
                        if (GetHouse() == FamilyHouses.Arryn)
                        {
                            var marchInfo = playmat.GetAttribute(IronAttributes.MarchInfo).Value;
                            var leavePowerChoice = 1;
                            // For Arryn, the answer is 0 when the march's starting region has a
                            // castle or stronghold, and 1 otherwise.
                            if (playmat.HasCastleOrStronghold(marchInfo.startingRegion))
                            {
                                leavePowerChoice = 0;
                            }
                            AILog("House Arryn we calculated this choice for leaving power! " + leavePowerChoice);
                            context.match.Write(new GameCustomChoice(selection.GameID, leavePowerChoice, selection.Counter));
                        }
                        else
                        {
                            base.MakeChoice(customChoice, context);
                        }
                        
                    }
                    break;
                // Only move keys whose first unit sits in the current march's starting region are
                // considered. Keys with no units are skipped.
                case MoveSelectionRequired moveSelection:
                {
                    var marchInfo = playmat.GetAttribute(IronAttributes.MarchInfo).Value;
                    var destinationToUnitsToMove = new Dictionary<EntityID, List<EntityID>>();
                    foreach (var moveKey in moveSelection.TargetMap.Where(moveKey => moveKey.entityIds.Any() && match.Entities[moveKey.entityIds.First()].Parent == marchInfo.startingRegion))
                    {
                        // The special targets and the unit count of the starting region are
                        // recomputed for every qualifying move key.
                        var specialTargets = player.SpecialTargets().ToList();
                        var battleUnits = GetBattleUnits(marchInfo.startingRegion, false);
                        var onlyOneUnit = battleUnits == 1;
                        var defensiveHoldSpecialTarget = Personality == IronAIPlayer.Types.Personality.Defensive &&
                                           specialTargets.Contains(marchInfo.startingRegion);
                        var holdThreatenedSpecialTarget = Personality == IronAIPlayer.Types.Personality.Balanced &&
                                           IsThreatened(marchInfo.startingRegion) &&
                                            specialTargets.Contains(marchInfo.startingRegion);
                        var marchingFromSea = (IronEntityExtensions.IronType(marchInfo.startingRegion) == IronTypes.Sea);
                        var holdCastleStrongholdExhausted = playmat.HasCastleOrStronghold(marchInfo.startingRegion)
                                            && player.PowerPool.Children.IsEmpty();
                        // optOut covers four cases: a defensive personality holding a special
                        // target, a balanced personality holding a threatened special target, a
                        // march that starts at sea, and a castle or stronghold held while the
                        // power pool is empty.
                        var optOut = defensiveHoldSpecialTarget || holdThreatenedSpecialTarget || marchingFromSea || holdCastleStrongholdExhausted;
                        // When one unit would be left and optOut holds, a null move is sent and
                        // the method returns, ending all further evaluation.
                        if (onlyOneUnit && optOut)
                        {
                            AILog("Last Unit or opting out check!");
                            context.match.Write(new MoveSelection(moveSelection.GameID, null,
                                moveSelection.Counter));
                            return;
                        }


                        var targetInformation = moveKey.targetInfo;
                        // Only combat target information is evaluated. Keys with any other
                        // information add no destination.
                        switch (targetInformation)
                        {
                            case IronCombatTargetInformation combatTargetInformation:
                                // Siege engines are ordered first, then knights, then all other
                                // units. This is the order in which units are added to the
                                // strength total below.
                                var unitsToMove = moveKey.entityIds.Select(entID => match.Entities[entID])
                                    .OrderByDescending(unit =>
                                        IronEntityExtensions.IronType(unit) == IronTypes.SiegeEngine)
                                    .ThenByDescending(unit =>
                                        IronEntityExtensions.IronType(unit) == IronTypes.Knight).ToList();
                                var totalUnitsToMove = unitsToMove.Count;
                                // Each destination gets a weight from GetDestinationWeight.
                                // Negative weights are dropped and the rest are tried from highest
                                // weight down.
                                foreach (var dest in combatTargetInformation.ValidTargets.Select(entID =>
                                    match.Entities[entID]).ToList()
                                             .ToDictionary(dest => dest,
                                            dest => GetDestinationWeight(dest)).ToList()
                                             .Where(a => a.Value >= 0)
                                             .OrderByDescending(a => a.Value)
                                             .Select(a => a.Key).ToList())
                                {
                                    AILog("Checking this destination " + dest);
                                    var enemyUnits = GetBattleUnits(dest, true);
                                    var houseControls = GetRulingHouse(dest) == GetHouse();
                                    if (enemyUnits > 0)
                                    {
                                        // We have units already, let's see if we can win
                                        var strength = IronEntityExtensions.Strength(
                                            playmat.GetOrder(marchInfo.startingRegion));

                                        var allUnitThatWillWin = -1;
                                        for (var i = 0; i < totalUnitsToMove; i++)
                                        {
                                            var unit = unitsToMove[i];
                                            strength += IronEntityExtensions.Strength(unit);
                                            if (IronEntityExtensions.IronType(unit) == IronTypes.SiegeEngine &&
                                                playmat.HasCastleOrStronghold(dest))
                                            {
                                                // Siege engines add 4 extra strength against a
                                                // destination with a castle or stronghold.
                                                strength += 4;
                                            }

                                            // allUnitThatWillWin records the index of the first
                                            // unit at which CanWeWinFight succeeds. It stays -1 if
                                            // the fight is never won.
                                            if (CanWeWinFight(marchInfo.startingRegion, dest, strength))
                                            {
                                                allUnitThatWillWin = i;
                                                break;
                                            }
                                        }

                                        // The move is committed only when the win first appears
                                        // with the last unit added. Example with 3 units: a win at
                                        // index 2 commits, a win at index 0 gives 1 != 3 and is
                                        // skipped, and no win gives 0.
                                        if (allUnitThatWillWin + 1 == totalUnitsToMove)
                                        {
                                            // When optOut holds, a plan that would move every unit
                                            // out of the starting region is rejected.
                                            if (!optOut || totalUnitsToMove != battleUnits)
                                            {
                                                // The break ends the search for this move key only.
                                                // The outer loop still runs for the remaining keys.
                                                destinationToUnitsToMove[dest.EntityID] = unitsToMove.Select(a=>a.EntityID).ToList();
                                                break;
                                            }
                                        }
                                    }

                                    // An empty destination not ruled by this house is also a
                                    // candidate. A failed fight check falls through here, but
                                    // enemyUnits > 0 keeps this branch out.
                                    if (enemyUnits == 0 && !houseControls)
                                    {
                                        var threatenedCount = IsThreatenedCount(marchInfo.startingRegion);
                                        // A special target that is threatened keeps a guard.
                                        // Example: 4 units with a threat count of 1 commits only
                                        // when exactly 3 units move. A threat count of 5 gives
                                        // Math.Max(1, -1) = 1.
                                        if (!specialTargets.Contains(marchInfo.startingRegion) || threatenedCount <= 0 || Math.Max(1,battleUnits - threatenedCount) == totalUnitsToMove)
                                        {
                                            destinationToUnitsToMove[dest.EntityID] = unitsToMove.Select(a=>a.EntityID).ToList();
                                            break;
                                        }
                                    }
                                }

                                break;
                        }
                    }
                    
                    AILog("destinationToUnitsToMove with a count of " + destinationToUnitsToMove.Count);
                    // The first entry enumerated from the dictionary is sent. If no destination
                    // qualified, a null move is written.
                    if (destinationToUnitsToMove.Any())
                    {
                        var dest = destinationToUnitsToMove.First();
                        var moveChoice = new MoveChoice {destination = dest.Key, unitsToMove = dest.Value};
                        context.match.Write(
                            new MoveSelection(moveSelection.GameID, moveChoice, moveSelection.Counter));
                    }
                    else
                    {
                        context.match.Write(new MoveSelection(moveSelection.GameID, null, moveSelection.Counter));
                    }

                    break;
                }
                default:
                    base.MakeChoice(selection, context);
                    break;
            }
        }

        /// <summary>
        /// Arryn's points attribute is the default, so any house other than Lannister, Stark or
        /// Baratheon reads Arryn points.
        /// </summary>
        public int GetScoreForObjective(Entity objective)
        {
            AttributeDefinition<int?> scoreAttr = IronAttributes.AFFCArrynPoints;
            switch (player.ourHouse)
            {
                case FamilyHouses.Lannister:
                    scoreAttr = IronAttributes.AFFCLannisterPoints;
                    break;
                case FamilyHouses.Stark:
                    scoreAttr = IronAttributes.AFFCStarkPoints;
                    break;
                case FamilyHouses.Baratheon:
                    scoreAttr = IronAttributes.AFFCBaratheonPoints;
                    break;
            }
            // A missing points attribute gives 0, which makes the objective count as not
            // completable elsewhere in this class.
            return objective.GetAttributeValue(scoreAttr, 0);
        }

        /// <summary>
        /// True only if some objective in hand carries the tag and scores above zero for this
        /// house. A missing tag list is treated as empty.
        /// </summary>
        public bool HasObjectiveWithTag(AFFCObjectiveTags tag)
        {
            return player.ObjectivesHand.Children.Exists(child =>
            {
                var tagMatch = child.GetAttributeValue(IronAttributes.ObjectiveTags,
                    new List<AFFCObjectiveTags>()).Contains(tag);
                var isCompletable = GetScoreForObjective(child) > 0;
                return tagMatch && isCompletable;
            });
        }

        /// <summary>
        /// Weight ranges from 0 to 20. Scores of 1 or 2 add 5 and scores above 2 add 2, so cheaper
        /// objectives rank higher.
        /// </summary>
        public int ValueOfObjective(Entity objective)
        {
            var weight = 0;
            var score = GetScoreForObjective(objective);
            if (score == 1 || score == 2)
            {
                weight += 5;
            } else if (score > 2)
            {
                weight += 2;
            }

            // A score of 0 ends here with weight 0 and skips the ability check. A negative score
            // gains nothing from the first step but still reaches the check.
            if (score != 0)
            {
                IronObjectiveAbilityDefinition objectiveAbility = null;
                // The scoring ability is searched for among the children of the objective's first
                // child, matched by the ObjectiveScoreAction ability type.
                var firstChild = objective.Children.First();
                if (firstChild != null)
                {
                    if (firstChild.Children.Any())
                    {
                        var foundAbility = firstChild.Children.Find(ab =>
                            ab.GetAttributeValue(IronAttributes.HouseAbilityType,
                                HouseCardAbilities.None) ==
                            HouseCardAbilities.ObjectiveScoreAction);
                        if (foundAbility != null)
                        {
                            objectiveAbility = (IronObjectiveAbilityDefinition)foundAbility;
                        }
                    }
                }

                if (objectiveAbility != null)
                {
                    // A new context is built for the player on each call, and the cost's
                    // payability is tested against that context.
                    var context = new Canis.context.Context(player);
                    if (objectiveAbility.Cost(match, context).CanBePaid(context))
                    {
                        // Example: score 2 with a payable cost and CloseToComplete true gives 5 +
                        // 10 + 5 = 20. Score 3 with only a payable cost gives 12.
                        weight += 10;
                    }

                    if (objectiveAbility.CloseToComplete())
                    {
                        weight += 5;
                    }
                }
            }

            AILog($"Checking Value of Objective {objective} for {player.ourHouse} with a score of {weight}");
            return weight;
        }
    }
}
