/*
 * Scores how useful it would be for an AI player to put a given order token on a given map
 * location, and returns that score with the order's id so a caller can compare options.
 * GetOrderWeight branches on the location type (land, sea or port) to a per-terrain method. That
 * method takes a base from the order's strength, or zero for marches, then branches on the order
 * type to a specific scorer. The scorers combine playmat board queries, the player's AI profile
 * and tuning constants, with fixed values such as -100 and 100 overriding the tuning. The march
 * scorers also read the selection request given to the constructor to see which other locations
 * are being chosen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Canis.entities;
using Canis.entities.ai;
using Networking.selection.messages;
using IronCanis.data;
using Canis.utils.ids;
using Canis.attributes;
using Networking.selection.targetinformation;
using IronCanis.match.entities;
using canis.archetypes;
using IronCanis.data.attributes;
using IronCanis.networking.protobuf;

namespace IronCanis.match.ai
{
    // Chooses the best order for the AI to play
    public class AIAssignOrdersChooser : AIHelperFunctions
    {
        /// <summary>
        /// Pending selection whose TargetMap keys are entity ids of the locations being assigned
        /// orders; only the march scorers read it, to look at the other locations in the same
        /// selection.
        /// </summary>
        SelectionWithTargetsRequired swtr;

        /// <summary>
        /// The player, match and playmat fields are not declared in this class, so they come from
        /// AIHelperFunctions and must be set here before any scoring call. The casts to IronMatch
        /// and IronPlaymat throw if the match or its playmat is of another type.
        /// </summary>
        public AIAssignOrdersChooser(IronPlayer ip, Canis.Match m, SelectionWithTargetsRequired swtr)
        {
            player = ip;
            match = (IronMatch)m;
            playmat = (IronPlaymat)m.Playmat;
            this.swtr = swtr;
        }

        // Top level method
        public SimpleAIChoice GetOrderWeight(Entity mapLocation, Entity order)
        {
            int orderWeight = 0;
            IronTypes locationType = mapLocation.GetAttributeValue(IronAttributes.IronType, IronTypes.None);
            switch(locationType)
            {
                // A location typed as an order is not a real map space, so it gets a null id and a
                // negative weight instead of a score. Location types not listed here fall through
                // with weight 0 but still return the order's id.
                case IronTypes.Order:
                    return new SimpleAIChoice(null, -1);
                case IronTypes.Land:
                    orderWeight += GetLandOrderWeight(order, mapLocation);
                    break;
                case IronTypes.Sea:
                    orderWeight += GetSeaOrderWeight(order, mapLocation);
                    break;
                case IronTypes.Port:
                    orderWeight += GetPortOrderWeight(order, mapLocation);
                    break;
            }

            match.AILog(player, "Choosing order for location: " + mapLocation + " order: " + order + " weight chosen:" + orderWeight);
            return new SimpleAIChoice(order.EntityID, orderWeight);
        }

        // Mid level method
        // Chooses the location for a raid, defense, or support order
        int GetLandOrderWeight(Entity order, Entity mapLocation)
        {
            // Every per-terrain scorer reads the order type with First(), so the order must carry
            // at least one OrderType value; an empty list makes First() throw.
            bool hasStar = order.GetAttributeValue(IronAttributes.HasStar, false);
            OrderTypes orderType = order.GetAttributeValue(IronAttributes.OrderType, new List<OrderTypes>()).First();
            int orderStrength = order.GetAttributeValue(IronAttributes.Strength, 0);
            // Marches start at 0 because the march scorers add the order strength themselves when
            // the location is not under threat; starting from strength here would count it twice.
            int orderWeight = (orderType == OrderTypes.March) ? 0 : orderStrength;

            switch (orderType)
            {
                case OrderTypes.Raid:
                    orderWeight += GetRaidLandWeight(mapLocation, hasStar);
                    break;
                case OrderTypes.Defense:
                    orderWeight += GetDefenseLandWeight(mapLocation);
                    break;
                case OrderTypes.Support:
                    orderWeight += GetSupportLandWeight(mapLocation);
                    break;
                case OrderTypes.March:
                    orderWeight += GetMarchLandWeight(order, mapLocation);
                    break;
                // Any order type not matched above is scored as a consolidate order.
                default:
                    orderWeight += GetConsolidateLandWeight(mapLocation, hasStar);
                    break;
            }

            return orderWeight;
        }

        int GetSeaOrderWeight(Entity order, Entity mapLocation)
        {
            bool hasStar = order.GetAttributeValue(IronAttributes.HasStar, false);
            OrderTypes orderType = order.GetAttributeValue(IronAttributes.OrderType, new List<OrderTypes>()).First();
            int orderStrength = order.GetAttributeValue(IronAttributes.Strength, 0);
            int orderWeight = (orderType == OrderTypes.March) ? 0 : orderStrength;

            switch (orderType)
            {
                case OrderTypes.Raid:
                    orderWeight += GetRaidSeaWeight(mapLocation, hasStar);
                    break;
                case OrderTypes.Defense:
                    orderWeight += GetDefenseSeaWeight(mapLocation);
                    break;
                case OrderTypes.Support:
                    orderWeight += GetSupportSeaWeight(mapLocation);
                    break;
                case OrderTypes.March:
                    orderWeight += GetMarchSeaWeight(mapLocation, order);
                    break;
                default:
                    // A consolidate order at sea gets only this flat constant on top of its
                    // strength, with no board inspection.
                    orderWeight += AIConstants.Constants.Consolidate_Sea_Debuff;
                    break;
            }

            return orderWeight;
        }

        int GetPortOrderWeight(Entity order, Entity mapLocation)
        {
            // Ports never read the star flag, so starred and plain orders of the same type and
            // strength score the same here.
            OrderTypes orderType = order.GetAttributeValue(IronAttributes.OrderType, new List<OrderTypes>()).First();
            int orderStrength = order.GetAttributeValue(IronAttributes.Strength, 0);
            int orderWeight = (orderType == OrderTypes.March) ? 0 : orderStrength;

            switch (orderType)
            {
                case OrderTypes.Raid:
                    orderWeight += GetRaidPortWeight(mapLocation);
                    break;
                case OrderTypes.Defense:
                    // Defense in a port is a flat base plus strength, with no threat check.
                    orderWeight += AIConstants.Constants.DefensePort_Base;
                    break;
                case OrderTypes.Support:
                    orderWeight += GetSupportPortWeight(mapLocation);
                    break;
                case OrderTypes.March:
                    orderWeight += GetMarchPortWeight(mapLocation, order);
                    break;
                default:
                    orderWeight += GetConsolidatePortWeight(mapLocation);
                    break;
            }
            return orderWeight;
        }

        // Chooses the location node for a raid order
        int GetRaidInitialValue()
        {
            // Shared starting penalty for raids: Easy AIs start at -10, other Defensive AIs at -5,
            // and everyone else at 0. Difficulty is checked first, so an Easy Defensive AI gets
            // -10.
            if (player.aiProfile.Difficulty == (int)IronAIPlayer.Types.Difficulty.Easy)
                return -10;
            else if (player.aiProfile.Personality == IronAIPlayer.Types.Personality.Defensive)
                return -5;
            else
                return 0;
        }

        /// <summary>
        /// Counts neighbours that both hold an enemy army and can be raided from this location. For
        /// example, a non-Easy, non-Defensive AI with two such neighbours scores 0 +
        /// Raid_Flat_Value + 2 * Raid_Dynamic_Value. With none, only the starting value is
        /// returned.
        /// </summary>
        int GetRaidLandWeight(Entity mapLocation, bool hasStar)
        {
            int raidWeight = GetRaidInitialValue();
            List<Entity> neighbors = getNeighbors(mapLocation);
            int enemyArmies = (neighbors.Where(neighbor => HasEnemyArmy(neighbor) && playmat.sourceCanRaidTarget(mapLocation, neighbor))).Count();
            if (enemyArmies > 0)
            {
                raidWeight += AIConstants.Constants.Raid_Flat_Value;
                raidWeight += enemyArmies * AIConstants.Constants.Raid_Dynamic_Value;
            }

            return raidWeight;
        }

        int GetRaidSeaWeight(Entity mapLocation, bool hasStar)
        {
            int raidWeight = AIConstants.Constants.RaidFromSea_Flat_Value + GetRaidInitialValue();
            IEnumerable<Entity> neighbors = getNeighbors(mapLocation).Where(neighbor => HasEnemyArmy(neighbor) && playmat.sourceCanRaidTarget(mapLocation, neighbor));
            // The round check comes before the neighbour check, so a blocked round always yields
            // -100, even with no raid targets.
            int onTurn = playmat.GetAttributeValue(TCAttributes.OnTurn, 0);
            if (player.aiProfile.DontPlayRaidOrdersOnRounds.Contains(onTurn))
                return -100;
            // With no raidable enemy neighbour, 0 is returned, dropping the flat sea bonus and the
            // starting value.
            if (neighbors.Count() == 0)
                return 0;
            raidWeight += neighbors.Count() * AIConstants.Constants.RaidFromSea_EnemyTerritory_Value;

            // This counts only raidable enemy neighbours that have crowns, on top of the
            // per-neighbour value added just above.
            int enemyPowerIconsAdjacent = neighbors.Count(neighbor => GetCrowns(neighbor) > 0);
            raidWeight += enemyPowerIconsAdjacent * AIConstants.Constants.RaidFromSea_EnemyPowerIconArea_Value;
            if (hasStar)
                raidWeight += 1; //interchangeable therefore break tie

            return raidWeight;
        }

        int GetRaidPortWeight(Entity port)
        {
            int raidWeight = GetRaidInitialValue();
            // Finds the sea space next to the port: the port's parent stores the sea's archetype
            // id, whose Index attribute is used to look up the map node.
            ArchetypeID seaDirection = port.Parent.GetAttribute<ArchetypeID>(IronAttributes.PortSeaDirection).Value;
            Archetype a = match.Archetypes.Get(seaDirection);
            IronNodeIndex index = a.GetAttributeValue(IronAttributes.Index, IronNodeIndex.None);
            Entity adjacentSeaSpace = playmat.GetMapNodeWithIndex(index);
            // The true flag makes this a count of enemy units, matching how the sea-march scorer
            // uses it. A single enemy unit in the adjacent sea earns the bonus.
            bool armyToRaid = GetBattleUnits(adjacentSeaSpace, true) > 0;
            int onTurn = playmat.GetAttributeValue(TCAttributes.OnTurn, 0);
            if (player.aiProfile.DontPlayRaidOrdersOnRounds.Contains(onTurn))
                return -100;
            if(armyToRaid)
                raidWeight += AIConstants.Constants.RaidPort_EnemySeaSpace;
            return raidWeight;
        }

        int GetDefenseLandWeight(Entity mapLocation)
        {
            int weight = 0;
            // Threatened spaces gain value for a castle or a stronghold (both can apply) and for
            // crowns plus barrels. For example, 1 crown and 2 barrels add 3 *
            // Defense_Crowns_Barrels_Scaler. Unthreatened spaces lose a fixed amount instead.
            if (IsThreatened(mapLocation))
            {
                if (playmat.HasCastle(mapLocation))
                    weight += AIConstants.Constants.Defense_Has_Castle;
                if (playmat.HasStronghold(mapLocation))
                    weight += AIConstants.Constants.Defense_Has_Stronghold;
                int CrownsBarrels = GetCrowns(mapLocation) + GetBarrels(mapLocation);
                weight += CrownsBarrels * AIConstants.Constants.Defense_Crowns_Barrels_Scaler;
            }
            else
            {
                weight -= AIConstants.Constants.Defense_No_Enemy_Armies;
            }

            // if an adjacent space has a Castle or Stronghold, and there are at least two units here, boost by defense_bettertomove
            if(getNeighbors(mapLocation).Exists(neighbor => playmat.HasCastleOrStronghold(neighbor)))
            {
                // The false flag counts the player's own units here; one unit alone does not earn
                // this bonus.
                if(GetBattleUnits(mapLocation, false) >= 2)
                {
                    weight += AIConstants.Constants.Defense_BetterToMove;
                }
            }

            // defend our castle or strongholds from enemy siege engines
            if(playmat.HasCastleOrStronghold(mapLocation))
            {
                // Scans threatening areas for a siege engine whose ruling house sits earlier on
                // the Iron Throne track than this player. A lower spot number acts first. Only the
                // first such area counts, so the bonus is added at most once.
                List<Entity> threatsToUs = GetThreateningAreas(mapLocation);
                foreach (Entity threat in threatsToUs)
                {
                    if(playmat.PieceExists(IronTypes.SiegeEngine, threat)) //siege engine here
                    {
                        IronMapNode node = (IronMapNode)threat;
                        FamilyHouses ruling = node.GetRulingHouse();
                        IronPlayer enemy = match.GetPlayerFromHouse(ruling);
                        int enemyIronThroneSpot = enemy.GetAttributeValue(IronAttributes.IronThroneSpot, 0);
                        int ourIronThroneSpot = player.GetAttributeValue(IronAttributes.IronThroneSpot, 0);
                        if(enemyIronThroneSpot < ourIronThroneSpot) //enemy is ahead of us in turn order
                        {
                            weight += AIConstants.Constants.Defense_EnemySiege;
                            break;
                        }
                    }
                }
            }
            return weight;
        }

        int GetDefenseSeaWeight(Entity mapLocation)
        {
            // For example, with two threatening areas the weight is DefenseSea_Base + 2 *
            // DefenseSea_EnemiesNearby; with none it is just the base.
            return AIConstants.Constants.DefenseSea_Base + (IsThreatenedCount(mapLocation) * AIConstants.Constants.DefenseSea_EnemiesNearby);
        }

        /// <summary>
        /// Gives the same starting values as the raid version: -10 for Easy, -5 for other Defensive
        /// AIs, otherwise 0.
        /// </summary>
        int GetSupportInitialValue()
        {
            if (player.aiProfile.Difficulty == (int)IronAIPlayer.Types.Difficulty.Easy)
                return -10;
            else if (player.aiProfile.Personality == IronAIPlayer.Types.Personality.Defensive)
                return -5;
            else
                return 0;
        }

        int GetSupportLandWeight(Entity mapLocation)
        {
            int supportWeight = GetSupportInitialValue();
            // Support is only worth scoring if a neighbour holds a March order of this player's
            // house that this location can actually support.
            bool canSupport = getNeighbors(mapLocation).Exists(location => location.Children.Exists(child => child.GetAttributeValue(IronAttributes.OrderType, new List<OrderTypes>()).Contains(OrderTypes.March) && child.GetAttributeValue(IronAttributes.House, FamilyHouses.None) == GetHouse() && playmat.AbleToSupport(mapLocation, location)));
            if (canSupport)
            {
                // Each footman or siege engine here adds the base unit buff and each knight adds
                // the knight buff; other pieces add nothing. For example, two footmen and one
                // knight give start + 2 * Support_Base_Units_Buff + Support_Knight_Buff. Without a
                // supportable march the result is only the starting value.
                foreach (Entity pieceHere in mapLocation.Children)
                {
                    IronTypes type = pieceHere.GetAttributeValue(IronAttributes.IronType, IronTypes.None);
                    switch(type)
                    {
                        case IronTypes.Footman:
                        case IronTypes.SiegeEngine:
                            supportWeight += AIConstants.Constants.Support_Base_Units_Buff;
                            break;
                        case IronTypes.Knight:
                            supportWeight += AIConstants.Constants.Support_Knight_Buff;
                            break;
                    }
                }
            }

            return supportWeight;
        }

        int GetSupportSeaWeight(Entity mapLocation)
        {
            int supportWeight = AIConstants.Constants.Support_FromSea_Base + GetSupportInitialValue();
            // Neighbours that hold this player's units and are threatened. If there are none, 0 is
            // returned, dropping both the sea base and the starting value.
            IEnumerable<Entity> neighbors = getNeighbors(mapLocation).Where(neighbor => (GetBattleUnits(neighbor, false) > 0 && IsThreatened(neighbor)));
            if (neighbors.Count() == 0)
                return 0;
            supportWeight += neighbors.Count() * AIConstants.Constants.SupportFromSea_FriendlyNeighbors;

            // Castle or stronghold neighbours are counted only among those threatened friendly
            // neighbours, so they earn both the per-neighbour value and this extra value.
            int castleStrongholdNeighbors = (neighbors.Count((neighbor) => playmat.HasCastleOrStronghold(neighbor)));
            supportWeight += castleStrongholdNeighbors * AIConstants.Constants.SupportFromSea_FriendlyCastlesStrongholds;

            return supportWeight;
        }

        int GetSupportPortWeight(Entity port)
        {
            int supportWeight = GetSupportInitialValue();
            ArchetypeID seaDirection = port.Parent.GetAttribute<ArchetypeID>(IronAttributes.PortSeaDirection).Value;
            Archetype a = match.Archetypes.Get(seaDirection);
            IronNodeIndex index = a.GetAttributeValue(IronAttributes.Index, IronNodeIndex.None);
            Entity adjacentSeaSpace = playmat.GetMapNodeWithIndex(index);
            // The bonus applies only when the player has at least one unit in the sea space next
            // to the port.
            if (GetBattleUnits(adjacentSeaSpace, false) > 0) 
                supportWeight += AIConstants.Constants.SupportPort_FriendlySeaSpace;

            return supportWeight;
        }

        int GetMarchLandWeight(Entity order, Entity mapLocation)
        {
            int marchWeight = 0;
            List<Entity> allMoveNeighbors = getAllMoveNeighbors(mapLocation);
            bool hasNeighborCastle = allMoveNeighbors.Exists(neighbor => playmat.HasCastle(neighbor));
            bool hasNeighborStronghold = allMoveNeighbors.Exists(neighbor => playmat.HasStronghold(neighbor));
            // Checks in the order below can end early: a castle or stronghold held by one unit
            // returns -100 if it is threatened, the power pool has at most one token, or the AI is
            // Defensive. After that, any siege engine here returns 100. Later bonuses are only
            // reached if neither case applied.
            bool oneUnitHere = GetBattleUnits(mapLocation, false) == 1;
            bool hereIsThreatened = IsThreatened(mapLocation);
            int powerCount = player.PowerPool.Children.Count;
            bool defensiveAI = player.aiProfile.Personality == IronAIPlayer.Types.Personality.Defensive;

            // if we are defensive, we dont march off of castles
            if(playmat.HasCastleOrStronghold(mapLocation) && oneUnitHere)
            {
                if((hereIsThreatened || powerCount <= 1) || defensiveAI)
                    return -100; //dont leave our castle undefended
            }

            // drive the siege engine, baby
            if (playmat.PieceExists(IronTypes.SiegeEngine, mapLocation))
                return 100;

            // uncontrolled castle, grab it
            if (allMoveNeighbors.Exists(neighbor => playmat.HasCastleOrStronghold(neighbor) && GetRulingHouse(neighbor) == FamilyHouses.None))
            {
                marchWeight += AIConstants.Constants.March_Uncontrolled_Castle_Or_Stronghold;
            }

            int orderStr = order.GetAttributeValue(IronAttributes.Strength, 0);
            // The combined order and unit strength is the force tested against each castle or
            // stronghold neighbour that holds enemy units. One winnable fight is enough to add the
            // bonus once.
            int unitStr = playmat.GetAttackPowerForNode(GetHouse(), mapLocation, 0, true, true);
            if (allMoveNeighbors.Exists(neighbor => playmat.HasCastleOrStronghold(neighbor) && GetBattleUnits(neighbor, true) > 0 && CanWeWinFight(mapLocation, neighbor, (orderStr + unitStr))))
            {
                marchWeight += AIConstants.Constants.March_WeakerCastleOrStronghold;
            }

            if (hasNeighborStronghold)
            {
                marchWeight += AIConstants.Constants.March_Adjacent_Stronghold;
            }
            // A lone unit adds March_More_Than_One_Unit. Three or more units, or the player being
            // at supply, adds March_MoreThanThreeUnits. Two units with the player not at supply
            // adds neither.
            int unitHere = GetBattleUnits(mapLocation, false);
            if(unitHere == 1)
            {
                marchWeight += AIConstants.Constants.March_More_Than_One_Unit;
            }
            if(unitHere >= 3 || playerAtSupply())
            {
                marchWeight += AIConstants.Constants.March_MoreThanThreeUnits;
            }
            // Adds a bonus when this location has neither a castle nor a stronghold.
            if(!playmat.HasCastle(mapLocation) && !playmat.HasStronghold(mapLocation))
            {
                marchWeight += AIConstants.Constants.March_NoCastleOrStronghold;
            }

            // if there are crown here, and none of our neighbors are castles OR strongholds, we want this order here NOW so the enemy doesn't get the crown
            if (!hasNeighborCastle && !hasNeighborStronghold && allMoveNeighbors.Exists(neighbor => GetCrowns(neighbor) > 0 || GetBarrels(neighbor) > 0))
                marchWeight += AIConstants.Constants.March_GoingToGetCrownsOrBarrels;

            // look at threatened areas
            IEnumerable<Entity> affectedAreas = swtr.TargetMap.Where(kvp => kvp.Key != mapLocation.EntityID).Select(kvp => match.Entities[kvp.Key]);
            // If this location and any other location in the same selection are threatened, the
            // strength value is mapped to a fixed bonus: -1 gives +10, 0 gives +5 and anything
            // else gives nothing. Otherwise the raw strength is added. For example, strength 1
            // adds 1 when not threatened but 0 when threatened.
            if (IsThreatened(mapLocation) && affectedAreas.Any(area => IsThreatened(area)))
            {
                switch (orderStr)
                {
                    // support value
                    case -1:
                        marchWeight += 10;
                        break;
                    // defense value
                    case 0:
                        marchWeight += 5;
                        break;
                    // raid value
                    case 1:
                    default:
                        break;
                }
            }
            else
                marchWeight += orderStr;
            return marchWeight;
        }

        int GetMarchSeaWeight(Entity mapLocation, Entity order)
        {
            int marchWeight = AIConstants.Constants.MarchSea_Base;
            // Any sea space with fewer than two of the player's ships returns -100 at once, before
            // the neighbour checks.
            if (GetBattleUnits(mapLocation, false) >= 2)
                marchWeight += AIConstants.Constants.MarchSea_MultipleShips;
            else
                return -100; //NEVER LEAVE SEA SPACES
            bool seaNeighbor = false;
            bool enemySeaNeighbor = false;
            // Each neighbour bonus is added at most once. The first sea neighbour with no units at
            // all adds the unoccupied bonus, and the first sea neighbour with exactly one enemy
            // unit adds the enemy-ship bonus. The loop stops once both are found.
            foreach (Entity n in getNeighbors(mapLocation))
            {
                bool isSea = n.GetAttributeValue(IronAttributes.IronType, IronTypes.None) == IronTypes.Sea;
                int enemyUnits = GetBattleUnits(n, true);
                bool unoccupied = GetBattleUnits(n, false) == 0 && enemyUnits == 0;
                bool enemyUnit = enemyUnits == 1;
                if(!seaNeighbor && isSea && unoccupied)
                {
                    marchWeight += AIConstants.Constants.MarchSea_UnoccupiedNeighbor;
                    seaNeighbor = true;
                }

                if(!enemySeaNeighbor && isSea && enemyUnit)
                {
                    marchWeight += AIConstants.Constants.MarchSea_OneEnemyShip;
                    enemySeaNeighbor = true;
                }
                if (enemySeaNeighbor && seaNeighbor) //we only want 1 point of value from these two neighbors
                    break;
            }

            int orderStr = order.GetAttributeValue(IronAttributes.Strength, 0);
            IEnumerable<Entity> affectedAreas = swtr.TargetMap.Where(kvp => kvp.Key != mapLocation.EntityID).Select(kvp => match.Entities[kvp.Key]);
            // Applies the same threatened-strength mapping as the land march: -1 gives +10, 0
            // gives +5, other values give nothing, and unthreatened locations add raw strength.
            if (IsThreatened(mapLocation) && affectedAreas.Any(area => IsThreatened(area)))
            {
                switch (orderStr)
                {
                    // support value
                    case -1:
                        marchWeight += 10;
                        break;
                    // defense value
                    case 0:
                        marchWeight += 5;
                        break;
                    // raid value
                    case 1:
                    default:
                        break;
                }
            }
            else
                marchWeight += orderStr;


            return marchWeight;
        }

        int GetMarchPortWeight(Entity port, Entity order)
        {
            if(((IronMatchInitData)match.matchInitData).scenarioID == "Campaign07")
            {
                // hack to prevent immortal knight ships on bram's island
                return -100;
            }
            // Finds the port's adjacent sea through the archetype id stored on the port's parent,
            // then adds a bonus if that sea holds no units of either side.
            int marchWeight = AIConstants.Constants.MarchPort_Base;
            ArchetypeID seaDirection = port.Parent.GetAttribute<ArchetypeID>(IronAttributes.PortSeaDirection).Value;
            Archetype a = match.Archetypes.Get(seaDirection);
            IronNodeIndex index = a.GetAttributeValue(IronAttributes.Index, IronNodeIndex.None);
            Entity adjacentSeaSpace = playmat.GetMapNodeWithIndex(index);
            int enemyUnits = GetBattleUnits(adjacentSeaSpace, true);
            bool unoccupied = GetBattleUnits(adjacentSeaSpace, false) == 0 && enemyUnits == 0;
            if (unoccupied)
            {
                marchWeight += AIConstants.Constants.MarchPort_UnoccupiedNeighbor;
            }

            // Being at supply applies the supply adjustment to port marches.
            if(playerAtSupply())
            {
                marchWeight += AIConstants.Constants.MarchPort_SupplyDebuff;
            }

            int orderStr = order.GetAttributeValue(IronAttributes.Strength, 0);
            IEnumerable<Entity> affectedAreas = swtr.TargetMap.Where(kvp => kvp.Key != port.EntityID).Select(kvp => match.Entities[kvp.Key]);
            // Applies the same threatened-strength mapping as the other march scorers.
            if (IsThreatened(port) && affectedAreas.Any(area => IsThreatened(area)))
            {
                switch (orderStr)
                {
                    // support value
                    case -1:
                        marchWeight += 10;
                        break;
                    // defense value
                    case 0:
                        marchWeight += 5;
                        break;
                    // raid value
                    case 1:
                    default:
                        break;
                }
            }
            else
                marchWeight += orderStr;

            // adjust if the sea next to the port holds an enemy army
            ArchetypeID sourceSea = port.Parent.GetAttributeValue(IronAttributes.PortSeaDirection, ArchetypeID.Empty);
            // Finds the sea next to the port again, this time defaulting the archetype id to Empty
            // if it is missing, and adjusts the weight if an enemy army is there.
            Archetype seaArchetype = match.Archetypes.Get(sourceSea);
            Entity originSeaSpace = playmat.GetMapNodeWithIndex(seaArchetype.GetAttributeValue(IronAttributes.Index, IronNodeIndex.None));
            if(HasEnemyArmy(originSeaSpace))
            {
                marchWeight += AIConstants.Constants.MarchPort_EnemyOwnedSea;
            }

            return marchWeight;
        }

        int GetConsolidateLandWeight(Entity mapLocation, bool hasStar)
        {
            int weight = 0;

            // Two or more threatening areas give a -100 penalty instead of the flat value, but the
            // terms below are still added. With exactly one threat the flat value still applies.
            if (IsThreatenedCount(mapLocation) > 1)
            {
                weight += -100;
            }
            else
            {
                weight += AIConstants.Constants.Consolidate_Flat_Value;
            }

            int crowns = GetCrowns(mapLocation);
            weight += crowns * AIConstants.Constants.Consolidate_Crown_Scaler;

            int powerCount = player.PowerPool.Children.Count;
            // Power tiers by pool size: 0 tokens gives Low, 1 to 4 gives Mid, 5 to 10 gives
            // nothing, 11 to 19 gives High and 20 or more gives Super_High. The 20 check must stay
            // before the >10 check, or 25 tokens would fall into High.
            if (powerCount == 0)
            {
                weight += AIConstants.Constants.Consolidate_Low_Power;
            } else if (powerCount < 5)
            {
                weight += AIConstants.Constants.Consolidate_Mid_Power;
            }
            else if (powerCount >= 20)
            {
                weight += AIConstants.Constants.Consolidate_Super_High_Power;
            }
            else if (powerCount > 10)
            {
                weight += AIConstants.Constants.Consolidate_High_Power;
            }

            // Star bonuses for a castle or stronghold apply only above Easy difficulty.
            if(hasStar && player.aiProfile.Difficulty > (int)IronAIPlayer.Types.Difficulty.Easy)
            {
                if (playmat.HasCastle(mapLocation))
                    weight += AIConstants.Constants.Consolidate_Star_Has_Castle;
                if (playmat.HasStronghold(mapLocation))
                    weight += AIConstants.Constants.Consolidate_Star_Has_Stronghold;
            }

            // Extra bonus only when FeastForCrows is set on the match and this player's house is
            // Arryn.
            if(match.FeastForCrows && player.ourHouse == FamilyHouses.Arryn)
            {
                weight += AIConstants.Constants.FeastForCrowsArrynBonus;
            }

            return weight;
        }

        int GetConsolidatePortWeight(Entity port)
        {
            int weight = AIConstants.Constants.ConsolidatePort_Base;
            // A port holding more than one of the player's units returns 0, skipping the base
            // value and every adjustment below.
            if (GetBattleUnits(port, false) > 1)
                return 0;
            int powerCount = player.PowerPool.Children.Count;
            // Same tiering as land consolidation: 0 tokens, 1 to 4, 5 to 10 (no change), 11 to 19
            // and 20 or more, with the 20 check placed before the >10 check.
            if (powerCount == 0)
            {
                weight += AIConstants.Constants.ConsolidatePort_Zero;
            }
            else if (powerCount < 5)
            {
                weight += AIConstants.Constants.ConsolidatePort_LowPower;
            }
            else if (powerCount >= 20)
            {
                weight += AIConstants.Constants.ConsolidatePort_SuperHighPower;
            }
            else if (powerCount > 10)
            {
                weight += AIConstants.Constants.ConsolidatePort_HighPower;
            }
            // Finds the sea next to the port through the archetype id on the port's parent,
            // defaulting to Empty, and adjusts the weight if an enemy army is there.
            ArchetypeID seaDirection = port.Parent.GetAttributeValue(IronAttributes.PortSeaDirection, ArchetypeID.Empty);
            Archetype a = match.Archetypes.Get(seaDirection);
            IronNodeIndex index = a.GetAttributeValue(IronAttributes.Index, IronNodeIndex.None);
            Entity adjacentSeaSpace = playmat.GetMapNodeWithIndex(index);
            if(HasEnemyArmy(adjacentSeaSpace))
            {
                weight += AIConstants.Constants.ConsolidatePort_EnemyOwnedSea;
            }
            return weight;
        }



    }
}
