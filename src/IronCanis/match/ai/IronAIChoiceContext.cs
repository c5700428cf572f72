/*
 * Scores candidate options for an AI-controlled player when the match sends it a selection prompt.
 * A caller checks a prompt name with PromptSwitcherDefined, then calls PromptSwitcher for each
 * candidate with an outer and an inner entity, and the prompt name picks which private scorer
 * runs. Each scorer returns a SimpleAIChoice that pairs an entity ID with an integer weight, or a
 * null ID with -1 when the option is rejected. The player's house is read once in the constructor
 * and shared by several scorers. SimpleAIHelper and RemoveEnemyOrder objects are created fresh on
 * each call to answer board questions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Canis;
using Canis.attributes;
using Canis.entities.ai;
using IronCanis.match.actions;
using IronCanis.match.entities;
using IronCanis.data.attributes;
using Canis.utils.ids;
using IronCanis.archetypes;
using IronCanis.data;
using Canis.entities;
using IronCanis.abilities.WesterosAbilities;
using IronCanis.abilities.AFeastForCrows;
using IronCanis.abilities.ADanceWithDragons;
using Networking.selection.messages;

using System.Security.Cryptography;
using gamelib.IronCanis.entities;
using System.Diagnostics.CodeAnalysis;
using IronCanis.networking.protobuf;

namespace IronCanis.match.ai
{
    public class IronAIChoiceContext : AIChoiceContext
    {
        private readonly IronMatch ironMatch;
        public readonly IronPlayer Player;
        public readonly IronPlaymat ironPlaymat;

        /// <summary>
        /// Read once at construction, defaulting to FamilyHouses.None when the player has no House
        /// attribute; later changes to that attribute are not seen by this context.
        /// </summary>
        private FamilyHouses house;

        public IronAIChoiceContext(IronMatch match, IronPlayer player, SelectionMessage message)
            : base(match, message)
        {
            Player = player;
            ironMatch = match;
            // This cast throws InvalidCastException if the match's playmat is not an IronPlaymat,
            // and several scorers depend on ironPlaymat.
            ironPlaymat = (IronPlaymat)ironMatch.Playmat;
            house = player.GetAttributeValue<FamilyHouses>(IronAttributes.House, FamilyHouses.None);
        }

        /// <summary>
        /// Lists exactly the prompt names that PromptSwitcher has a case for. A name added to one
        /// switch must be added to the other, or the prompt is either skipped or scored as (null,
        /// -1).
        /// </summary>
        public bool PromptSwitcherDefined(string prompt)
        {
            switch (prompt)
            {
                case "IronCanis.match.actions.ActionPhase.MarchChoice":
                case "IronCanis.match.actions.ConfirmOrders":
                case "IronCanis.match.actions.AssignOrders":
                case "IronCanis.match.actions.SupplyAndReconcile":
                case "IronCanis.match.actions.CombatResolution.SpotToRetreatTo":
                case "IronCanis.match.actions.Muster.MusterInSeaChoice":
                case "IronCanis.match.actions.CombatResolution.UnitsToDestroy":
                case "IronCanis.match.actions.DestroyUnits.ChooseUnits":
                case "IronCanis.match.actions.ActionPhase.RaidChoice":
                case "IronCanis.match.actions.PatchfaceAbility":
                case "IronCanis.abilities.WesterosAbilities.MammothRidersAbility0":
                case "IronCanis.match.actions.CerseiLannisterAbility":
                case "IronCanis.match.actions.QueenofThornsAbility":
                case "IronCanis.abilities.WesterosAbilities.MassingontheMilkwaterAbility2":
                case "IronCanis.abilities.ADanceWithDragons.ADWD_QyburnAbility":
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Dispatches on the fully qualified prompt name. Most cases score only inner; the order
        /// and raid prompts also use outer, and a name with no case returns a null ID with weight
        /// -1.
        /// </summary>
        public SimpleAIChoice PromptSwitcher(string prompt, Entity outer, Entity inner)
        {
            switch (prompt)
            {
                case "IronCanis.match.actions.ConfirmOrders":
                case "IronCanis.match.actions.AssignOrders":
                    // The base selection is cast to SelectionWithTargetsRequired, so these two
                    // prompts must arrive as that message type or the cast throws. A new chooser
                    // is built for every candidate.
                    AIAssignOrdersChooser tempProf = new AIAssignOrdersChooser(Player, this.match, (SelectionWithTargetsRequired)selection);
                    return tempProf.GetOrderWeight(outer, inner);
                case "IronCanis.match.actions.ActionPhase.RaidChoice":
                    return GetRaidWeight(outer, inner);
                case "IronCanis.match.actions.SupplyAndReconcile":
                    return GetReconcileChoice(inner);
                case "IronCanis.match.actions.ActionPhase.MarchChoice":
                    return GetMarchOrdersToResolveOrder(inner);
                case "IronCanis.match.actions.CombatResolution.SpotToRetreatTo":
                    return GetRetreatWeight(inner);
                case "IronCanis.match.actions.Muster.MusterInSeaChoice":
                    return GetBestOptionToPlaceShip(inner);
                case "IronCanis.match.actions.CombatResolution.UnitsToDestroy":
                case "IronCanis.match.actions.DestroyUnits.ChooseUnits":
                    return ChooseWeakUnitsToDestroy(inner);
                case "IronCanis.match.actions.PatchfaceAbility":
                case "IronCanis.abilities.WesterosAbilities.MammothRidersAbility0":
                case "IronCanis.abilities.ADanceWithDragons.ADWD_QyburnAbility":
                    return BestCardChoice(inner);
                case "IronCanis.abilities.WesterosAbilities.MassingontheMilkwaterAbility2":
                    return WorstCardChoice(inner);
                case "IronCanis.match.actions.CerseiLannisterAbility":
                case "IronCanis.match.actions.QueenofThornsAbility":
                    // RemoveEnemyOrder's constructor sets nothing, so player, match and playmat
                    // are supplied here before GetWeight runs. The weight is for the order that
                    // GetOrder finds in inner, while the returned ID is inner's own.
                    RemoveEnemyOrder remove = new RemoveEnemyOrder { player = Player, match = ironMatch, playmat = ironPlaymat };
                    
                    return new SimpleAIChoice(inner.EntityID, remove.GetWeight(ironPlaymat.GetOrder(inner)));
                default:
                    return new SimpleAIChoice(null, -1);
            }
        }

        /// <summary>
        /// An area whose single neighbor is enemy-owned scores 0. Otherwise the score is its battle
        /// unit count plus 10 if it is land: a land area with 3 battle units scores 13, and a sea
        /// area with 3 scores 3.
        /// </summary>
        private SimpleAIChoice GetMarchOrdersToResolveOrder(Entity area)
        {
            Entity[] neighbors = area.NeighborEntities().ToArray();
            if (neighbors.Length == 1 && ironPlaymat.EnemyOwned(house, neighbors.First()))
            {
                return new SimpleAIChoice(area.EntityID, 0);
            }

            SimpleAIHelper AIHelper = new SimpleAIHelper(Player, this.match);
            int unitCount = AIHelper.GetBattleUnits(area, false);
            int landBonus = area.GetAttributeValue<IronTypes>(IronAttributes.IronType, IronTypes.None) == IronTypes.Land ? 10 : 0;

            return new SimpleAIChoice(area.EntityID, unitCount + landBonus);
        }

        /// <summary>
        /// Inverts strength so that weaker cards get larger weights: strength 1 gives 99 and
        /// strength 4 gives 96. A card without a Strength attribute counts as 0 and gets 100.
        /// </summary>
        private SimpleAIChoice WorstCardChoice(Entity card)
        {
            int strength = card.GetAttributeValue<int>(IronAttributes.Strength, 0);
            return new SimpleAIChoice(card.EntityID, 100 - strength);
        }

        /// <summary>
        /// A card is scored only on Hard difficulty, as its Strength plus the value its archetype
        /// text gives for the current combat. On every other difficulty each card gets 0, so no
        /// card is favored.
        /// </summary>
        private SimpleAIChoice BestCardChoice(Entity card)
        {
            int power = card.GetAttributeValue<int>(IronAttributes.Strength,0);
            ArchetypeID archetype = card.GetAttributeValue<ArchetypeID>(IronAttributes.ArchID, ArchetypeID.Empty);
            
            if (archetype != null && Player.aiProfile.Difficulty == (int)IronAIPlayer.Types.Difficulty.Hard)
            {
                IronArchetype arch = (IronArchetype)ironMatch.Archetypes.Get(archetype);
                CombatInfo combatInfo = ironPlaymat.GetAttribute<CombatInfo>(IronAttributes.CombatInfo).Value;
                bool isPlayerAttacking = combatInfo.Attacker == Player.AccountID;
                IronPlayer player = (IronPlayer)this.match.GetPlayerEntity(combatInfo.Attacker);
                IronPlayer enemy = (IronPlayer)this.match.GetPlayerEntity(combatInfo.Defender);
                // Orients player and enemy around this AI: if it is not the attacker, it is
                // treated as the defender and attackingOrDefending becomes 1.
                if (!isPlayerAttacking)
                {
                    player = (IronPlayer)this.match.GetPlayerEntity(combatInfo.Defender);
                    enemy = (IronPlayer)this.match.GetPlayerEntity(combatInfo.Attacker);
                }
                AICombatInformation combatInfoAI = new AICombatInformation();
                combatInfoAI.attackingOrDefending = isPlayerAttacking ? 0 : 1;
                combatInfoAI.combatInfo = combatInfo;
                combatInfoAI.player = player;
                combatInfoAI.enemy = enemy;
                int archStrength = arch.cardTextValue(combatInfoAI);
                
                return new SimpleAIChoice(card.EntityID, power + archStrength);
            }

            return new SimpleAIChoice(card.EntityID, 0);
        }

        /// <summary>
        /// Uses the house on the order token recorded in MarchInfo. When that house is ours, the
        /// retreat score is used as is; otherwise it is negated, so spots that are good for the
        /// other side score low. A castle with crowns gives 8 when the marching token is ours and
        /// -8 when it is not.
        /// </summary>
        private SimpleAIChoice GetRetreatWeight(Entity location)
        {
            MarchInfo marchToken = ironPlaymat.GetAttribute<MarchInfo>(IronAttributes.MarchInfo).Value;
            ObjectAttributes gameTokenMarched = marchToken.orderToken;
            FamilyHouses marchedInHouse = gameTokenMarched.GetAttributeValue<FamilyHouses>(IronAttributes.House, FamilyHouses.None);
            if (marchedInHouse == house)
            {
                return new SimpleAIChoice(location.EntityID, GetRetreatScore(location));
            }
            else
            {
                return new SimpleAIChoice(location.EntityID, -GetRetreatScore(location));
            }
        }

        /// <summary>
        /// An empty port gets AddShipToPort, and a sea gets one of two constants depending on
        /// whether it is occupied. An occupied port falls through the break to (null, -1), as does
        /// any other area type.
        /// </summary>
        private SimpleAIChoice GetBestOptionToPlaceShip(Entity location)
        {
            switch (location.GetAttributeValue<IronTypes>(IronAttributes.IronType, IronTypes.None))
            {
                case IronTypes.Port:
                    if (location.Children.Count == 0)
                    {
                        return new SimpleAIChoice(location.EntityID, AIConstants.Constants.AddShipToPort);
                    }

                    break;
                case IronTypes.Sea:
                    
                    if (location.Children.Count > 0)
                    {
                        return new SimpleAIChoice(location.EntityID, AIConstants.Constants.AddShipToOccupiedSea);
                    }

                    else
                    {
                        return new SimpleAIChoice(location.EntityID,AIConstants.Constants.AddShipToEmptySea);
                    }
            }

            return new SimpleAIChoice(null, -1);
        }

        /// <summary>
        /// Returns the ID of the enemy order, not of an area, weighted by the order's type. The
        /// first matching branch wins, so a Defense order scores 6 only when a neighbor holds a
        /// March order of ours, and 2 otherwise. An order that matches no branch scores 0.
        /// </summary>
        private SimpleAIChoice GetRaidWeight(Entity ourRaidOrderArea, Entity enemyRaidOrderArea)
        {
            int score = 0;
            SimpleAIHelper AIHelper = new SimpleAIHelper(Player, this.match);
            // First throws InvalidOperationException if the area has no child of type Order, so
            // the raided area must carry an order.
            Entity enemyOrder = enemyRaidOrderArea.Children.First(child => child.GetAttributeValue<IronTypes>(IronAttributes.IronType, IronTypes.None) == IronTypes.Order);
            List<OrderTypes> enemyOrderTypes = enemyOrder.GetAttribute<List<OrderTypes>>(IronAttributes.OrderType).Value;

            FamilyHouses enemyHouse = enemyOrder.GetAttributeValue<FamilyHouses>(IronAttributes.House, FamilyHouses.None);
            bool isEnemyAllied = Player.aiProfile.IsAlliedWith(ironMatch.GetPlayerFromHouse(enemyHouse).AccountID);

            bool isHouseAttacking = AIHelper.getNeighbors(enemyRaidOrderArea).Exists(neighbor => neighbor.Children.Exists(child =>
            {
                bool hasMarch = child.GetAttributeValue<List<OrderTypes>>(IronAttributes.OrderType, new List<OrderTypes>()).Contains(OrderTypes.March);
                return child.GetAttributeValue<FamilyHouses>(IronAttributes.House, FamilyHouses.None) == house & hasMarch;
            }));
            // An order belonging to an allied house is rejected with (null, -1) before any
            // scoring.
            if (isEnemyAllied)
            {
                return new SimpleAIChoice(null, -1);
            }
            if ((enemyOrderTypes.Contains(OrderTypes.Defense)) & isHouseAttacking)
            {
                score = 6;
            }
            else if (enemyOrderTypes.Contains(OrderTypes.ConsolidatePower))
            {
                score = 5;
            }
            else if (enemyOrderTypes.Contains(OrderTypes.Support))
            {
                score = 4;
            }
            else if (enemyOrderTypes.Contains(OrderTypes.Raid))
            {
                score = 3;
            }
            else if (enemyOrderTypes.Contains(OrderTypes.Defense))
            {
                score = 2;
            }
            ironMatch.AILog(Player, "Choosing the best raid order to eliminate: " + enemyOrderTypes + " weight: " + score);
            return new SimpleAIChoice(enemyOrder.EntityID, score);
        }

        /// <summary>
        /// Footmen get weight 2 and every other unit type gets 1, which gives footmen the larger
        /// weight when supply is reconciled.
        /// </summary>
        private SimpleAIChoice GetReconcileChoice(Entity unit)
        {
            int score = 0;
            IronTypes unitType = unit.GetAttributeValue<IronTypes>(IronAttributes.IronType, IronTypes.None);
            if (unitType == IronTypes.Footman)
            {
                score = 2;
            }
            else
            {
                score = 1;
            }
            ironMatch.AILog(Player, "Choosing an appropriate unit to reconcile " + unit + " weight " + score);
            return new SimpleAIChoice(unit.EntityID, score);
        }

        /// <summary>
        /// Adds fixed bonuses for what the destination offers: stronghold 15, castle 5, at least
        /// one barrel 3, and at least one crown 3. The total ranges from 0 to 26, and a stronghold
        /// with one barrel gives 18.
        /// </summary>
        public int GetRetreatScore(Entity destination)
        {
            int count = 0;
            SimpleAIHelper AIHelper = new SimpleAIHelper(Player, this.match);

            if (ironPlaymat.HasStronghold(destination))
            {
                count += 15;
            }

            if (ironPlaymat.HasCastle(destination))
            {
                count += 5;
            }

            if (AIHelper.GetBarrels(destination) >= 1)
            {
                count += 3;
            }

            if (AIHelper.GetCrowns(destination) >= 1)
            {
                count += 3;
            }

            return count;
        }
        /// <summary>
        /// On Easy every unit gets weight 1, so no type is favored. On other difficulties footmen
        /// and siege engines get 5, knights get 2, and any other type gets 1.
        /// </summary>
        public SimpleAIChoice ChooseWeakUnitsToDestroy(Entity unit)
        {
            if(Player.aiProfile.Difficulty == (int)IronAIPlayer.Types.Difficulty.Easy)
            {
                return new SimpleAIChoice(unit.EntityID, 1);
            }
            IronTypes uType = unit.GetAttributeValue<IronTypes>(IronAttributes.IronType, IronTypes.None);
            switch (uType)
            {
                case IronTypes.Footman:
                case IronTypes.SiegeEngine:
                    return new SimpleAIChoice(unit.EntityID, 5);
                case IronTypes.Knight:
                    return new SimpleAIChoice(unit.EntityID, 2);
                default:
                    return new SimpleAIChoice(unit.EntityID, 1);

            }
        }
    }
}
