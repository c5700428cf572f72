/*
 * Scores map regions and combat cards for a computer-controlled player whose units, castles and
 * card hand are read from entity attributes. Three shared fields hold the player, the match and
 * the playmat. Every method reads attributes from map entities and asks the playmat for derived
 * values such as attack power, defense, fiefdom order and the land reachable over water. The
 * movement helpers turn neighbor IDs into lists of reachable or threatening regions.
 * GetDestinationWeight picks a standard or a FeastForCrows scoring pass, and the combat helpers
 * estimate both sides' totals, add the sword bonus for fiefdom index 0 and apply the tie rule to
 * keep only the cards that win.
 */
using Canis.attributes;
using Canis.entities;
using Canis.utils.ids;
using Google.Protobuf.Collections;
using IronCanis.archetypes;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match.entities;
using IronCanis.networking.protobuf;
using System;
using System.Collections.Generic;
using System.Linq;

namespace IronCanis.match.ai
{
    /// <summary>
    /// Abstract, so it is used through a subclass that fills in the three fields below before any
    /// method is called.
    /// </summary>
    public abstract class AIHelperFunctions
    {
        /// <summary>
        /// The player whose view is taken: its House attribute decides what counts as ours or the
        /// enemy's in every method, and its aiProfile drives the difficulty and personality
        /// branches.
        /// </summary>
        public IronPlayer player;
        /// <summary>
        /// Used to resolve entity IDs, archetypes and players by house, and to write AI log lines.
        /// </summary>
        public IronMatch match;
        /// <summary>
        /// Answers board queries (attack, defense, castles, fiefdom order, reachable land) and
        /// holds the CombatInfo attribute and the sword token that the combat helpers read.
        /// </summary>
        public IronPlaymat playmat;

        public FamilyHouses GetHouse()
        {
            // Falls back to FamilyHouses.None when the player has no House attribute. It is called
            // each time rather than cached, so it always reflects the current attribute value.
            return player.GetAttributeValue<FamilyHouses>(IronAttributes.House, FamilyHouses.None);
        }

        public List<Entity> getNeighbors(Entity mapLocation)
        {
            // Resolves each stored neighbor ID through match.Entities; a location without the
            // NeighborEntities attribute yields an empty list.
            return mapLocation.GetAttributeValue(TCAttributes.NeighborEntities, new List<EntityID>()).Select(id => match.Entities[id]).ToList();
        }

        public List<Entity> getAllMoveNeighbors(Entity mapLocation)
        {
            // Builds the regions a move from this location can reach: adjacent land, plus seas
            // holding one of our war pieces, plus land reached by chaining off our occupied water.
            List<Entity> nodes = getNeighbors(mapLocation);

            List<Entity> landConnections = nodes.Where(node => node.GetAttributeValue(IronAttributes.IronType, IronTypes.None) == IronTypes.Land).ToList();

            List<Entity> seaConnections = nodes.Where(node =>
            {
                bool isSea = node.GetAttributeValue(IronAttributes.IronType, IronTypes.None) == IronTypes.Sea;
                // Seas without a friendly war piece are left out entirely, both as destinations
                // and as stepping stones for the land expansion below.
                bool hasPawnsInSea = playmat.FriendlyWarPieceExists(GetHouse(), node);
                return isSea && hasPawnsInSea;
            }).ToList();

            IronTypes locationType = mapLocation.GetAttributeValue(IronAttributes.IronType, IronTypes.None);
            // Units already in a sea or port get only the occupied seas back; neither adjacent
            // land nor land reached over water is added for them.
            if (locationType == IronTypes.Sea || locationType == IronTypes.Port)
            {
                return seaConnections;
            }

            List<Entity> allConnectedLandRegions = landConnections;
            foreach (Entity adjacentWaterRegion in seaConnections)
            {
                // Each occupied sea adds the land regions the playmat reports as reachable off
                // water we own, starting from an empty visited list.
                IEnumerable<Entity> landRegions = playmat.GetLandRegionsOffOfOwnedWater(GetHouse(), new List<Entity>(), adjacentWaterRegion);
                allConnectedLandRegions = allConnectedLandRegions.Concat(landRegions).ToList();
            }

            // Distinct drops regions reached both directly and over water, and the starting region
            // is removed in case a water route leads back to it. Example: land A next to land B
            // and sea S, with our ship in S, and the playmat reporting B and C off S, gives B and
            // C once each.
            return allConnectedLandRegions.Distinct().Where(node => node.EntityID != mapLocation.EntityID).ToList();
        }

        public int GetCrowns(Entity mapLocation)
        {
            // Reads the Power attribute, 0 when absent.
            return mapLocation.GetAttributeValue(IronAttributes.Power, 0);
        }

        public int GetBarrels(Entity mapLocation)
        {
            // Reads the Supply attribute, 0 when absent.
            return mapLocation.GetAttributeValue(IronAttributes.Supply, 0);
        }

        public bool HasEnemyArmy(Entity mapLocation)
        {
            // True when at least one enemy battle unit stands directly in the location.
            return GetBattleUnits(mapLocation, enemy: true) > 0;
        }

        public FamilyHouses GetRulingHouse(Entity mapLocation)
        {
            Entity location = mapLocation;
            // A port's ruler is taken from its parent region. Whatever location remains is cast to
            // IronMapNode, which throws InvalidCastException if it is some other entity type.
            if (mapLocation.GetAttributeValue(IronAttributes.IronType, IronTypes.None) == IronTypes.Port)
            {
                location = mapLocation.Parent;
            }

            return ((IronMapNode)location).GetRulingHouse();
        }

        public int GetArmyStrength(Entity mapLocation, int attackOrDefend = 0, bool siegeEngineValid = false)
        {
            // 0 asks for attack power; any other value, such as 1, returns the defense value
            // instead and ignores siegeEngineValid.
            if (attackOrDefend == 0)
            {
                return playmat.GetAttackPowerForNode(GetHouse(), mapLocation, attackOrDefend, siegeEngineValid, false);
            }

            return playmat.GetDefenseValueForNode(GetHouse(), mapLocation);
        }

        public int GetBattleUnits(Entity mapLocation, bool enemy = false)
        {
            // Counts only direct children that are knights, footmen, ships or siege engines;
            // children of any other type are never counted.
            return mapLocation.Children.Count(child =>
            {
                FamilyHouses house = child.GetAttributeValue(IronAttributes.House, FamilyHouses.None);
                IronTypes type = child.GetAttributeValue(IronAttributes.IronType, IronTypes.None);
                if (type == IronTypes.Knight || type == IronTypes.Footman || type == IronTypes.Ship || type == IronTypes.SiegeEngine)
                {
                    if (enemy)
                    {
                        // Enemy means any house other than ours, so a unit whose House attribute
                        // is missing (None) is also counted as enemy.
                        return house != GetHouse();
                    }
                    else
                    {
                        return house == GetHouse();
                    }
                }
                return false;
            });
        }

        public bool playerAtSupply()
        {
            // Delegates to the player and logs the result, so that supply-limit decisions can be
            // traced in the AI log.
            bool atSupply = player.IsAtSupplyLimitOrOver();

            match.AILog(player, $"We are checking supply limit if at supply limit: {atSupply}");

            return atSupply;
        }

        public bool IsThreatened(Entity mapLocation)
        {
            // True as soon as one threatening area exists; see GetThreateningAreas for what
            // counts.
            return IsThreatenedCount(mapLocation) > 0;
        }

        public int IsThreatenedCount(Entity mapLocation)
        {
            // Builds the full list only to count it, so it costs as much as GetThreateningAreas.
            return GetThreateningAreas(mapLocation).Count();
        }

        public List<Entity> GetThreateningAreas(Entity mapLocation)
        {
            // Terrain of the location under test; only threatening regions of this same type
            // survive the final filter.
            IronTypes ourTerrain = mapLocation.GetAttributeValue(IronAttributes.IronType, IronTypes.None);
            IEnumerable<Entity> allLandNeighbors = getNeighbors(mapLocation).Where(region => region.GetAttributeValue(IronAttributes.IronType, IronTypes.None) == IronTypes.Land);
            IEnumerable<Entity> nonLandNeighbors = getNeighbors(mapLocation).Where(region => region.GetAttributeValue(IronAttributes.IronType, IronTypes.None) != IronTypes.Land);

            List<Entity> allConnectedLandRegions = allLandNeighbors.ToList();
            // Water next to us that another house rules extends the threat: the land regions that
            // ruler can reach off its water are added. Water ruled by us or by nobody adds
            // nothing.
            foreach (Entity adjacentNonLandRegion in nonLandNeighbors)
            {
                FamilyHouses ruler = GetRulingHouse(adjacentNonLandRegion);
                if (ruler != FamilyHouses.None && ruler != GetHouse())
                {
                    IEnumerable<Entity> landRegions = playmat.GetLandRegionsOffOfOwnedWater(ruler, new List<Entity>(), adjacentNonLandRegion);
                    allConnectedLandRegions = allConnectedLandRegions.Concat(landRegions).ToList();
                }
            }

            // A region threatens only if it holds an enemy battle unit and matches our terrain.
            // Example: for a land location, a land region reached over a rival-ruled sea counts
            // when it holds an enemy knight, while an empty land region next door does not.
            return allConnectedLandRegions.Distinct().Where(neighbor =>
            {
                bool hasEnemyArmy = HasEnemyArmy(neighbor);
                IronTypes landType = neighbor.GetAttributeValue(IronAttributes.IronType, IronTypes.None);
                bool sameTerrain = ourTerrain == landType;
                return hasEnemyArmy && sameTerrain;
            }).ToList();
        }

        /*
         * This is the standard AI weights, modified slightly for FFC
         * It just sends power towards nearby resources (power/supply) and barons (power/supply), and towards ports as a tiebreaker
         */
        public int GetDestinationWeight(Entity destination)
        {
            // The match-level FeastForCrows flag picks the scoring pass; the player's difficulty
            // is checked only in the standard pass.
            if (match.FeastForCrows)
            {
                return FeastForCrowsDestinationWeight(destination);
            }
            return StandardDestinationWeight(destination);
        }

        private int StandardDestinationWeight(Entity destination)
        {
            // Easy and lower difficulties score every destination as 0, so they express no
            // preference between destinations.
            if (player.aiProfile.Difficulty <= (int)IronAIPlayer.Types.Difficulty.Easy) return 0;
            int returnWeight = 0;
            // Land gets a computed score and ports a fixed -100, which ranks them below the other
            // choices; any other type, such as sea, scores 0.
            switch (destination.GetAttributeValue(IronAttributes.IronType, IronTypes.None))
            {
                case IronTypes.Land:
                    bool castleRegion = playmat.HasCastle(destination);
                    bool stronghold = playmat.HasStronghold(destination);
                    FamilyHouses destinationHouse = GetRulingHouse(destination);
                    switch (destinationHouse)
                    {
                        // An enemy area is one with a real ruler other than us; unowned regions
                        // and our own fall to the default branch.
                        case FamilyHouses other when other != FamilyHouses.None && other != GetHouse(): // Enemy Area
                            int owningHousePlayerScore = match.GetPlayerFromHouse(destinationHouse).GetAttributeValue(IronAttributes.Score, 0);
                            // A castle or stronghold held by a player whose score is MaxScore - 1
                            // gets the top bonus of 80 and skips the 60/40 bonuses. Example: with
                            // MaxScore 7 and the enemy at 6, a castle scores 80, not 80 + 40.
                            if ((castleRegion || stronghold) && owningHousePlayerScore == match.MaxScore - 1)
                            {
                                // The enemy player is one castle away from winning, send our army over quickly to get this castle!
                                returnWeight += 80;
                            }
                            // Have somewhat of a preference toward stealing strongholds/castles because they're going to be well defended. Clear the path for our favorite guys.
                            else if (stronghold) { returnWeight += 60; }
                            else if (castleRegion) { returnWeight += 40; }

                            // Balanced and Builder AI favor having lots of resources, so we want to send our troops towards resources when they're free
                            // This should prevent all troops from sitting in object areas
                            if (player.aiProfile.Personality == IronAIPlayer.Types.Personality.Builder || player.aiProfile.Personality == IronAIPlayer.Types.Personality.Balanced)
                            {
                                // An enemy region whose port has any children gains 10.
                                if (destination.GetAttributeValue(IronAttributes.IronType, IronTypes.None) != IronTypes.Port
                                    && ((IronMapNode)destination).Port != null
                                    && ((IronMapNode)destination).Port.Children.Any())
                                {
                                    returnWeight += 10;
                                }

                                // Each routed child in the region adds 3, so two routed units add
                                // 6.
                                returnWeight += destination.Children.Count(child => child.GetAttributeValue(IronAttributes.Routed, false)) * 3;
                            }
                            break;
                        default: // No owner or our area
                            // Our own or unowned strongholds score 70 and castles 50; the break
                            // after each keeps a stronghold from also taking the castle bonus.
                            if (stronghold) { returnWeight += 70; break; }
                            if (castleRegion) { returnWeight += 50; break; }
                            break;

                    }

                    // Supply and power bonuses exclude each other: a region with a barrel gets 3
                    // and never the power 2. The power bonus needs no barrel, at least one crown,
                    // and at most 5 children in the player's power pool.
                    if (GetBarrels(destination) >= 1)
                    {
                        returnWeight += 3;
                    }
                    else if (GetCrowns(destination) >= 1 && player.PowerPool.Children.Count <= 5)
                    {
                        returnWeight += 2;
                    }
                    // The distance term is added last. Example: an enemy stronghold not near a
                    // win, for a Builder, with a port holding a ship, one routed child and one
                    // barrel, gives 60 + 10 + 3 + 3 = 76 before distance.
                    returnWeight += player.GetDistanceToClosestTarget((IronMapNode)destination);
                    match.AILog(player, $"going to {destination} with a weight of {returnWeight}");
                    return returnWeight;
                case IronTypes.Port:
                    return -100;
                default:
                    return 0;
            }
        }

        /*
         * This is the weights for FFC if the player is set to the old standard AI
         */
        private int FeastForCrowsDestinationWeight(Entity destination)
        {
            // The cast throws InvalidCastException if the profile is any other type, so this pass
            // needs an AFFCAIProfile.
            AFFCAIProfile affcProfile = (AFFCAIProfile)player.aiProfile;

            IronTypes ourTerrain = destination.GetAttributeValue(IronAttributes.IronType, IronTypes.None);
            // The ruler is resolved for every terrain because the Port case compares it with our
            // house.
            FamilyHouses destinationHouse = GetRulingHouse(destination);
            switch (ourTerrain)
            {
                case IronTypes.Land:
                    {
                        int returnWeight = 0;
                        bool castleRegion = playmat.HasCastle(destination);
                        bool stronghold = playmat.HasStronghold(destination);
                        
                        switch (destinationHouse)
                        {
                            // Only our own house is excluded here, so unowned regions (None) also
                            // take this branch, unlike in the standard pass.
                            case FamilyHouses other when other != GetHouse():
                                {
                                    // Objective tags set the base score: 100 for a stronghold when
                                    // the profile has MostStrongholds, otherwise 100 for a castle
                                    // with MostCastles. These assign rather than add, and the
                                    // home-area bonus below adds on top.
                                    if (stronghold && affcProfile.HasObjectiveWithTag(AFFCObjectiveTags.MostStrongholds))
                                    {
                                        returnWeight = 100;
                                    }
                                    else if (castleRegion && affcProfile.HasObjectiveWithTag(AFFCObjectiveTags.MostCastles))
                                    {
                                        returnWeight = 100;
                                    }
                                    // Any region carrying a HomeArea value adds 100 when the
                                    // profile has HomeAreaSteal, so a home-area stronghold with
                                    // both objectives reaches 200.
                                    if (destination.GetAttributeValue(IronAttributes.HomeArea, FamilyHouses.None) != FamilyHouses.None && affcProfile.HasObjectiveWithTag(AFFCObjectiveTags.HomeAreaSteal))
                                    {
                                        returnWeight += 100;
                                    }
                                    // Same port and routed-unit bonuses for Builder and Balanced
                                    // as in the standard pass.
                                    if (player.aiProfile.Personality == IronAIPlayer.Types.Personality.Builder || player.aiProfile.Personality == IronAIPlayer.Types.Personality.Balanced)
                                    {
                                        if (destination.GetAttributeValue(IronAttributes.IronType, IronTypes.None) != IronTypes.Port
                                            && ((IronMapNode)destination).Port != null
                                            && ((IronMapNode)destination).Port.Children.Any())
                                        {
                                            returnWeight += 10;
                                        }

                                        returnWeight += destination.Children.Count(child => child.GetAttributeValue(IronAttributes.Routed, false)) * 3;
                                    }
                                    break;
                                }
                            default: // No owner or our area
                                break;
                        }

                        // Unlike in the standard pass, the supply and power bonuses can both
                        // apply, each with a 100 objective boost. Example: a barrel with
                        // HighSupply gives 103, and a crown with HighPower and a power pool of 5
                        // or fewer adds 102 more.
                        if (GetBarrels(destination) >= 1)
                        {
                            returnWeight += 3;
                            if(affcProfile.HasObjectiveWithTag(AFFCObjectiveTags.HighSupply))
                            {
                                returnWeight += 100;
                            }
                        }
                        if (GetCrowns(destination) >= 1 && player.PowerPool.Children.Count <= 5)
                        {
                            returnWeight += 2;
                            if(affcProfile.HasObjectiveWithTag(AFFCObjectiveTags.HighPower))
                            {
                                returnWeight += 100;
                            }
                        }
                        returnWeight += player.GetDistanceToClosestTarget((IronMapNode)destination);
                        match.AILog(player, $"going to {destination} with a weight of {returnWeight}");

                        return returnWeight;

                        
                    }
                // Seas score only by distance to the closest target.
                case IronTypes.Sea:
                    {
                        int returnWeight = 0;
                        returnWeight = player.GetDistanceToClosestTarget((IronMapNode)destination);
                        return returnWeight;
                    }
                case IronTypes.Port:
                    {
                        // Ports score -100 when we rule them or the profile lacks MostPorts, and
                        // 10 otherwise.
                        if(destinationHouse == GetHouse() || !affcProfile.HasObjectiveWithTag(AFFCObjectiveTags.MostPorts))
                        {
                            return -100;
                        }
                        return 10;
                    }
                default:
                    break;
            }
            // Reached only for terrain types other than land, sea and port.
            return 0;
        }

        /*
         * This function assumes the player has already attacked the area.
         */
        public bool CanWeWinFight(Entity ourLocation, Entity attackLocation, int ourAddedStrength = 0)
        {
            FamilyHouses ourHouse = GetHouse();
            // The defender's house is taken from the first child whose house is neither ours nor
            // None. A region holding only our pieces or unhoused children counts as empty, and the
            // fight is treated as won.
            IEnumerable<Entity> pawnsInRegion = attackLocation.Children.Where(child =>
            {
                FamilyHouses house = child.GetAttributeValue(IronAttributes.House, FamilyHouses.None);
                return house != FamilyHouses.None && house != ourHouse;
            });
            FamilyHouses theirHouse;
            if (pawnsInRegion.Any())
            {
                theirHouse = pawnsInRegion.First().GetAttributeValue(IronAttributes.House, FamilyHouses.None);
            }
            else
            {
                // nobody's home
                return true;
            }

            IronPlayer enemy = match.GetPlayerFromHouse(theirHouse);

            // One info object is reused: it is first evaluated for our card with
            // attackingOrDefending 0, then switched to 1 for the enemy's card, so the two
            // GetBestCard calls must stay in this order.
            AICombatInformation attackerInfo = new AICombatInformation()
            {
                player = player,
                enemy = enemy,
                attackingArea = attackLocation,
                attackingOrDefending = 0,
                attackingFromArea = ourLocation
            };

            int defenseValue = playmat.GetDefenseValueForNode(ourHouse, attackLocation);
            // Attack value is computed with both trailing flags set to true, so siege engines are
            // counted.
            int attackValue = playmat.GetAttackPowerForNode(ourHouse, attackLocation, 0, true, true);
            // Our estimate is the extra strength plus attack power plus our best card; the
            // defender's is the node defense plus their best card.
            int ourBestCombo = ourAddedStrength + attackValue + GetBestCard(player, attackerInfo);

            attackerInfo.attackingOrDefending = 1;
            int theirBestCombo = defenseValue + GetBestCard(enemy, attackerInfo);

            int ourFiefdomIndex = playmat.GetFiefdomIndex(ourHouse);
            int theirFiefdomIndex = playmat.GetFiefdomIndex(theirHouse);

            bool swordUsed = playmat.SwordToken.GetAttributeValue(IronAttributes.Routed, false);
            // Whichever house holds fiefdom index 0 gets +1 while the sword token is not routed.
            if (ourFiefdomIndex == 0 && !swordUsed) { ourBestCombo += 1; }
            if (theirFiefdomIndex == 0 && !swordUsed) { theirBestCombo += 1; }

            // The side with the lower fiefdom index wins ties, so it needs only equality. Balanced
            // and Defensive personalities add a safety margin of 1 on top of the tie rule in
            // either branch.
            if (ourFiefdomIndex < theirFiefdomIndex)
            {
                if (player.aiProfile.Personality == IronAIPlayer.Types.Personality.Balanced || player.aiProfile.Personality == IronAIPlayer.Types.Personality.Defensive)
                {
                    return ourBestCombo >= theirBestCombo + 1;
                }
                else
                {
                    return ourBestCombo >= theirBestCombo;
                }
            }
            else
            {
                if (player.aiProfile.Personality == IronAIPlayer.Types.Personality.Balanced || player.aiProfile.Personality == IronAIPlayer.Types.Personality.Defensive)
                {
                    // Example: our 7 against their 5 from the worse fiefdom position, so a
                    // Balanced player needs 7 >= 7 and attacks; against their 6 it would need 8
                    // and does not.
                    return ourBestCombo >= theirBestCombo + 2;
                }
                else
                {
                    // Other personalities from the worse fiefdom position need only a strictly
                    // higher total.
                    return ourBestCombo > theirBestCombo;
                }
            }
        }

        public int GetBestCard(IronPlayer player, AICombatInformation info)
        {
            // Each card's value is its Strength attribute plus the text bonus its archetype
            // reports for this combat info.
            var combos = player.Hand.Children.Select(card =>
            {
                int cardStrength = card.GetAttributeValue(IronAttributes.Strength, 0);
                int cardArchetypeBonus = ((IronArchetype)getCardArchetype(card)).cardTextValue(info);
                return cardStrength + cardArchetypeBonus;
            });
            // An empty hand counts as 0 rather than throwing from Max.
            if (!combos.Any()) return 0;
            return combos.Max();
        }

        public int GetWorstCard(IronPlayer player, AICombatInformation info)
        {
            var combos = player.Hand.Children.Select(card =>
            {
                int cardStrength = card.GetAttributeValue(IronAttributes.Strength, 0);
                int cardArchetypeBonus = ((IronArchetype)getCardArchetype(card)).cardTextValue(info);
                return cardStrength + cardArchetypeBonus;
            });
            if (!combos.Any()) return 0;
            // Same valuation as GetBestCard but takes the minimum; an empty hand also gives 0.
            return combos.Min();
        }

        public canis.archetypes.Archetype getCardArchetype(EntityID entID)
        {
            // Resolves the ID through match.Entities, then uses the entity overload.
            return getCardArchetype(match.Entities[entID]);
        }

        public canis.archetypes.Archetype getCardArchetype(Entity card)
        {
            // A card without an ArchID attribute looks up ArchetypeID.Empty; callers cast the
            // result to IronArchetype before reading its card text value.
            ArchetypeID archID = card.GetAttributeValue(IronAttributes.ArchID, ArchetypeID.Empty);
            return match.Archetypes.Get(archID);
        }

        public List<EntityID> GetBestAttackCardToWin(List<EntityID> validCardIDs, int optionalOpponentBestCard = -1)
        {
            // All four card filters read the current combat from the playmat's CombatInfo
            // attribute and start from each side's order plus support amount.
            CombatInfo combatInfo = playmat.GetAttribute(IronAttributes.CombatInfo).Value;
            int defenderBestCombo = combatInfo.GetDefendOrderAndSupportAmt(match);
            int ourStrength = combatInfo.GetAttackOrderAndSupportAmt(match);

            IronPlayer enemy = (IronPlayer)match.GetPlayerEntity(combatInfo.Defender);

            AICombatInformation defenderInfo = new AICombatInformation()
            {
                player = enemy,
                enemy = this.player,
                combatInfo = combatInfo,
                attackingOrDefending = 1,
            };
            int opponentBestCard = 0;

            // -1 means no value was supplied; any other value, including 0, replaces the computed
            // best enemy card.
            if(optionalOpponentBestCard != -1)
            {
                opponentBestCard = optionalOpponentBestCard;
            }else
            {
                opponentBestCard = GetBestCard(enemy, defenderInfo);
            }
            defenderBestCombo += opponentBestCard;
            match.AILog(player, $" best card is {opponentBestCard}");
            match.AILog(player, $" defender best combo is {defenderBestCombo}");

            AICombatInformation attackerInfo = new AICombatInformation()
            {
                player = this.player,
                enemy = enemy,
                combatInfo = combatInfo,
                attackingOrDefending = 0
            };

            int ourFiefdomIndex = playmat.GetFiefdomIndex(GetHouse());
            int theirFiefdomIndex = playmat.GetFiefdomIndex(enemy.GetAttributeValue(IronAttributes.House, FamilyHouses.None));

            bool swordUsed = playmat.SwordToken.GetAttributeValue(IronAttributes.Routed, false);
            // Same sword-token bonus for fiefdom index 0 as in CanWeWinFight.
            if (ourFiefdomIndex == 0 && !swordUsed) { ourStrength += 1; }
            if (theirFiefdomIndex == 0 && !swordUsed) { defenderBestCombo += 1; }

            // Keeps, in input order, the cards whose strength plus text bonus plus our base
            // reaches the defender's total; ties pass only when our fiefdom index is lower.
            // Example: base 4 and a card of 3 with bonus 0 against a defender total of 7 pass only
            // with the better fiefdom index. An empty result means no card wins against that
            // estimate.
            return validCardIDs.Where(validID =>
            {
                int cardStrength = match.Entities[validID].GetAttributeValue(IronAttributes.Strength, 0);
                int cardArchetypeBonus = ((IronArchetype)getCardArchetype(validID)).cardTextValue(attackerInfo);
                int totalStrength = ourStrength + cardArchetypeBonus + cardStrength;
                if (ourFiefdomIndex < theirFiefdomIndex)
                {
                    return totalStrength >= defenderBestCombo;
                }
                else
                {
                    return totalStrength > defenderBestCombo;
                }
            }).ToList();
        }

        public List<EntityID> GetCardsThatCanWin(List<EntityID> validCardIDs)
        {
            // Same filter as GetBestAttackCardToWin, but the defender is assumed to play their
            // weakest card, so it keeps cards that can win rather than cards that surely win.
            CombatInfo combatInfo = playmat.GetAttribute(IronAttributes.CombatInfo).Value;
            int defenderBestCombo = combatInfo.GetDefendOrderAndSupportAmt(match);
            int ourStrength = combatInfo.GetAttackOrderAndSupportAmt(match);

            IronPlayer enemy = (IronPlayer)match.GetPlayerEntity(combatInfo.Defender);

            AICombatInformation defenderInfo = new AICombatInformation()
            {
                player = enemy,
                enemy = this.player,
                combatInfo = combatInfo,
                attackingOrDefending = 1,
            };
            // The worst card is the minimum of strength plus text bonus over the defender's hand,
            // 0 for an empty hand.
            int opponentWorstCard = GetWorstCard(enemy, defenderInfo);
            defenderBestCombo += opponentWorstCard;
            match.AILog(player, $" worst card is {opponentWorstCard}");
            match.AILog(player, $" defender combo with lowest card is {defenderBestCombo}");

            AICombatInformation attackerInfo = new AICombatInformation()
            {
                player = this.player,
                enemy = enemy,
                combatInfo = combatInfo,
                attackingOrDefending = 0
            };

            int ourFiefdomIndex = playmat.GetFiefdomIndex(GetHouse());
            int theirFiefdomIndex = playmat.GetFiefdomIndex(enemy.GetAttributeValue(IronAttributes.House, FamilyHouses.None));

            bool swordUsed = playmat.SwordToken.GetAttributeValue(IronAttributes.Routed, false);
            if (ourFiefdomIndex == 0 && !swordUsed) { ourStrength += 1; }
            if (theirFiefdomIndex == 0 && !swordUsed) { defenderBestCombo += 1; }

            return validCardIDs.Where(validID =>
            {
                int cardStrength = match.Entities[validID].GetAttributeValue(IronAttributes.Strength, 0);
                int cardArchetypeBonus = ((IronArchetype)getCardArchetype(validID)).cardTextValue(attackerInfo);
                int totalStrength = ourStrength + cardArchetypeBonus + cardStrength;
                if (ourFiefdomIndex < theirFiefdomIndex)
                {
                    return totalStrength >= defenderBestCombo;
                }
                else
                {
                    return totalStrength > defenderBestCombo;
                }
            }).ToList();
        }

        public List<EntityID> GetBestDefenseCardToWin(List<EntityID> validCardIDs)
        {
            // Mirror of the attack filter with the roles swapped: our base is the defend amount
            // and the opponent is combatInfo.Attacker.
            CombatInfo combatInfo = playmat.GetAttribute(IronAttributes.CombatInfo).Value;
            int ourStrength = combatInfo.GetDefendOrderAndSupportAmt(match);
            int attackerBestCombo = combatInfo.GetAttackOrderAndSupportAmt(match);

            IronPlayer enemy = (IronPlayer)match.GetPlayerEntity(combatInfo.Attacker);

            AICombatInformation attackerInfo = new AICombatInformation()
            {
                player = enemy,
                enemy = player,
                combatInfo = combatInfo,
                attackingOrDefending = 0
            };
            // Assumes the attacker plays their strongest card, so the kept cards win against any
            // attacker card as valued here.
            int opponentBestCard = GetBestCard(enemy, attackerInfo);

            attackerBestCombo += opponentBestCard;
            match.AILog(player, $" worst card is {opponentBestCard}");
            match.AILog(player, $" defender combo with lowest card is {attackerBestCombo}");
            AICombatInformation defenderInfo = new AICombatInformation()
            {
                player = player,
                enemy = enemy,
                combatInfo = combatInfo,
                attackingOrDefending = 1,
            };

            int ourFiefdomIndex = playmat.GetFiefdomIndex(GetHouse());
            int theirFiefdomIndex = playmat.GetFiefdomIndex(enemy.GetAttributeValue(IronAttributes.House, FamilyHouses.None));

            bool swordUsed = playmat.SwordToken.GetAttributeValue(IronAttributes.Routed, false);
            if (ourFiefdomIndex == 0 && !swordUsed) { ourStrength += 1; }
            if (theirFiefdomIndex == 0 && !swordUsed) { attackerBestCombo += 1; }

            // The same fiefdom tie rule and sword bonus apply from the defender's side.
            return validCardIDs.Where(validID =>
            {
                int cardStrength = match.Entities[validID].GetAttributeValue(IronAttributes.Strength, 0);
                int cardArchetypeBonus = ((IronArchetype)getCardArchetype(validID)).cardTextValue(defenderInfo);
                int totalStrength = ourStrength + cardArchetypeBonus + cardStrength;
                if (ourFiefdomIndex < theirFiefdomIndex)
                {
                    return totalStrength >= attackerBestCombo;
                }
                else
                {
                    return totalStrength > attackerBestCombo;
                }
            }).ToList();
        }

        public List<EntityID> GetPossibleDefenseCardToWin(List<EntityID> validCardIDs)
        {
            // Like GetBestDefenseCardToWin but against the attacker's weakest card, giving the
            // cards that could win.
            CombatInfo combatInfo = playmat.GetAttribute(IronAttributes.CombatInfo).Value;
            int ourStrength = combatInfo.GetDefendOrderAndSupportAmt(match);
            int attackerBestCombo = combatInfo.GetAttackOrderAndSupportAmt(match);

            IronPlayer enemy = (IronPlayer)match.GetPlayerEntity(combatInfo.Attacker);

            AICombatInformation attackerInfo = new AICombatInformation()
            {
                player = enemy,
                enemy = player,
                combatInfo = combatInfo,
                attackingOrDefending = 0
            };
            int opponentWorstCard = GetWorstCard(enemy, attackerInfo);

            attackerBestCombo += opponentWorstCard;
            match.AILog(player, $" worst card is {opponentWorstCard}");
            match.AILog(player, $" defender combo with lowest card is {attackerBestCombo}");
            AICombatInformation defenderInfo = new AICombatInformation()
            {
                player = player,
                enemy = enemy,
                combatInfo = combatInfo,
                attackingOrDefending = 1,
            };

            int ourFiefdomIndex = playmat.GetFiefdomIndex(GetHouse());
            int theirFiefdomIndex = playmat.GetFiefdomIndex(enemy.GetAttributeValue(IronAttributes.House, FamilyHouses.None));

            bool swordUsed = playmat.SwordToken.GetAttributeValue(IronAttributes.Routed, false);
            if (ourFiefdomIndex == 0 && !swordUsed) { ourStrength += 1; }
            if (theirFiefdomIndex == 0 && !swordUsed) { attackerBestCombo += 1; }

            // Example: our base of 5 against an attacker total of 8 after their worst card; a card
            // of strength 2 with bonus 1 reaches 8 and passes only if our fiefdom index is lower.
            return validCardIDs.Where(validID =>
            {
                int cardStrength = match.Entities[validID].GetAttributeValue(IronAttributes.Strength, 0);
                int cardArchetypeBonus = ((IronArchetype)getCardArchetype(validID)).cardTextValue(defenderInfo);
                int totalStrength = ourStrength + cardArchetypeBonus + cardStrength;
                if (ourFiefdomIndex < theirFiefdomIndex)
                {
                    return totalStrength >= attackerBestCombo;
                }
                else
                {
                    return totalStrength > attackerBestCombo;
                }
            }).ToList();
        }
    }
}
