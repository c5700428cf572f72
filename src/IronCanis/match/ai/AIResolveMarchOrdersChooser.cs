/*
 * Scores each candidate destination for a marching unit so the AI can compare options, returning a
 * SimpleAIChoice holding the destination's EntityID and a value, or a null target with -1 to mean
 * "do not move there". GetMarchResolution filters out invalid moves, gives a flat 100 to any
 * location holding a neutral force, and otherwise dispatches on the terrain type of the march's
 * starting region to a land, sea or port scorer. All scorers read the shared march state from the
 * playmat's MarchInfo attribute and the acting player's power pool.
 */
using System.Linq;
using Canis;
using Canis.entities;
using Canis.entities.ai;
using Canis.utils;
using gamelib.IronCanis.entities;
using IronCanis.match.entities;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.networking.protobuf;

namespace IronCanis.match.ai
{
    /// <summary>
    /// A subroutine to choose the best resolution for each march order entity
    /// </summary>
    public class AIResolveMarchOrdersChooser : AIHelperFunctions
    {
        /// <summary>
        /// Create an instance of the March Choice subroutine
        /// </summary>
        /// <param name="ip"></param>
        /// <param name="m"></param>
        public AIResolveMarchOrdersChooser(IronPlayer ip, Match m)
        {
            // The casts to IronMatch and IronPlaymat throw InvalidCastException if the match or
            // its playmat is of another type, so this chooser only works with Iron matches.
            player = ip;
            match = (IronMatch)m;
            playmat = (IronPlaymat)m.Playmat;
        }
        
        /// <summary>
        /// Choose to resolve
        /// </summary>
        /// <param name="unit"></param>
        /// <param name="mapLocation"></param>
        /// <returns></returns>
        public SimpleAIChoice GetMarchResolution(Entity unit, Entity mapLocation)
        {
            var marchInfo = playmat.GetAttribute(IronAttributes.MarchInfo).Value;
            // Staying in the starting region, moving an order entity, and choosing the playmat's
            // cancel entity are never scored as real destinations.
            if (mapLocation == marchInfo.startingRegion || unit.GetAttributeValue(IronAttributes.IronType, IronTypes.None) == IronTypes.Order || unit.EntityID == playmat.CancelEntity.EntityID)
            {
                return new SimpleAIChoice(null, -1);
            }
            // A neutral force short-circuits all other scoring with 100, which is higher than the
            // land scorer's fixed bonuses add up to (8+3+10 = 21) before the distance term.
            if (playmat.GetNeutralForce(mapLocation) != null)
            {
                return new SimpleAIChoice(mapLocation.EntityID, 100);
            }
            switch (marchInfo.startingRegion.GetAttributeValue(IronAttributes.IronType, IronTypes.None))
            {
                case IronTypes.Land:
                    return MarchGetLandResolution(marchInfo,unit,mapLocation);
                
                case IronTypes.Sea:
                    return MarchGetSeaResolution(marchInfo,unit,mapLocation);
                
                case IronTypes.Port:
                    return MarchGetPortResolution(marchInfo, unit, mapLocation);
                default:
                    return new SimpleAIChoice(null, -1);
            }
        }
        /// <summary>
        /// Choose resolution for land units
        /// </summary>
        /// <param name="marchInfo"></param>
        /// <param name="unit"></param>
        /// <param name="mapLocation"></param>
        /// <returns></returns>
        private SimpleAIChoice MarchGetLandResolution(MarchInfo marchInfo,Entity unit,Entity mapLocation)
        {
            var val = 0;
            // True when exactly one of the marching entities is still parented to the starting
            // region, meaning this move would empty it.
            bool onlyUnitLeft = marchInfo.entities.Count(ent => ent.Parent == marchInfo.startingRegion) == 1;
            bool threatened = IsThreatened(marchInfo.startingRegion);
            int powerCount = player.PowerPool.Children.Count;
            // A castle or stronghold is not left empty if it is threatened or the player has at
            // most one power token left.
            if ((playmat.HasCastleOrStronghold(marchInfo.startingRegion))&&onlyUnitLeft)
            {
                if(threatened||powerCount<=1){
                    return new SimpleAIChoice(null, -1);
                }

            }
            var isHouseCastle=playmat.HasCastle(mapLocation);
            var isHouseStronghold=playmat.HasStronghold(mapLocation);
            var isCityOrCastle=playmat.HasCastleOrStronghold(mapLocation);
            // Both strengths are computed with the destination's castle-or-stronghold flag;
            // favStrong needs our side to lead the strength computed with second argument 1 by at
            // least 2, e.g. home 5 against 3 qualifies, 5 against 4 does not.
            var homeStrength = GetArmyStrength(unit.Parent,0,isCityOrCastle)+GetArmyStrength(mapLocation,0,isCityOrCastle);
            var neutralStrength=GetArmyStrength(mapLocation,1,false);
            var favStrong = (homeStrength-neutralStrength) >= 2;
            FamilyHouses ruler = GetRulingHouse(mapLocation);
            if (ruler!=GetHouse() && ruler != FamilyHouses.None)
            {
                var houseScore = match.GetPlayerFromHouse(ruler).GetAttributeValue(IronAttributes.Score, 0);
                // An enemy whose score is two short of the match maximum makes taking its castle
                // or stronghold worth the highest bonus, regardless of strength.
                if ((isHouseCastle || isHouseStronghold)&&houseScore==(match.MaxScore-2))
                {
                    val += 8;
                }
                else if (isHouseStronghold && favStrong)
                {
                    val += 6;
                }
                else if (isHouseCastle && favStrong)
                {
                    val += 4;
                }
            }
            else if(ruler!=GetHouse())
            {
                // Reached only when the ruler is FamilyHouses.None, so unruled strongholds (7) and
                // castles (5) score without any strength check.
                if(isHouseStronghold)
                {
                    val+= 7;
                }
                else if(isHouseCastle)
                {
                    val+= 5;
                }
            }
            // The supply bonus takes precedence; crowns only count when no barrel bonus applies
            // and the power pool holds five or fewer tokens.
            var caravans = GetBarrels(mapLocation);
            if (caravans>=1 &&playerAtSupply())
            {
                val += 3;
            }
            else if (GetCrowns(mapLocation)>=1&&player.PowerPool.Children.Count<=5) {
                val += 2;
            }
            var ut = unit.GetAttributeValue(IronAttributes.IronType, IronTypes.None);
            if (ut == IronTypes.Knight) {
                val += 5;
            }
            else if (ut == IronTypes.SiegeEngine) {
                val += 10;
            }
            // Example: an unruled stronghold with a barrel while playerAtSupply holds, reached by
            // a knight, scores 7 + 3 + 5 = 15 plus this distance term.
            val += player.GetDistanceToClosestTarget((IronMapNode)mapLocation);
            match.AILog(player,"Choosing an appropriate location to move this unit: "+unit+" location: "+mapLocation+" value: "+val);
            return new SimpleAIChoice(mapLocation.EntityID, val);
        }
        /// <summary>
        /// Choose resolution for sea units
        /// </summary>
        /// <param name="marchInfo"></param>
        /// <param name="ship"></param>
        /// <param name="mapLocation"></param>
        /// <returns></returns>
        private SimpleAIChoice MarchGetSeaResolution(MarchInfo marchInfo, Entity ship, Entity mapLocation)
        {
            // Ships marching from sea are never scored into ports.
            if(mapLocation.GetAttributeValue(IronAttributes.IronType,IronTypes.None)==IronTypes.Port)
            {return new SimpleAIChoice(null, -1);}
            var val = 0;
            var onlyUnitLeft = marchInfo.entities.Count(ent => ent.Parent == marchInfo.startingRegion) == 1;
            var numFriendlyUnits = GetBattleUnits(mapLocation,false);
            var numEnemyUnits = GetBattleUnits(mapLocation,true);
            var friendlyAhead=numFriendlyUnits>0;
            var enemyAhead=numEnemyUnits>0;
            var ours=getNeighbors(ship.Parent);
			// The bonus here depends on the ship's current region having exactly one sea
			// neighbour; friendly units ahead take precedence over an enemy fight.
			if(ours.Where(area => area.GetAttributeValue(IronAttributes.IronType, IronTypes.None) == IronTypes.Sea).Count() == 1)
			{
                if (!friendlyAhead && !enemyAhead)
                {
                    val += AIConstants.Constants.FreeSeaLocation;
                }
                else if (friendlyAhead)
				{
                    val += AIConstants.Constants.MoveShipToBetterWater;
                }
                else if (enemyAhead && CanWeWinFight(ship.Parent, mapLocation,0))
                {
                    val += AIConstants.Constants.InitiateSeaBattle;
				}
			}
            // A ship that would empty its region is held back unless the one-sea-neighbour case
            // above already gave the move some value.
            if (onlyUnitLeft&&val == 0) {
                return new SimpleAIChoice(null, -1);
            }

            // This check runs independently of the one above, so with exactly one sea neighbour
            // the free-location or sea-battle bonus is added twice.
            if (!friendlyAhead && !enemyAhead) {
                val += AIConstants.Constants.FreeSeaLocation;
            }
            else if (!friendlyAhead) {
                if (enemyAhead&&CanWeWinFight(ship.Parent, mapLocation,0))
                {
                    val += AIConstants.Constants.InitiateSeaBattle;
                }
            }
            // Castles and strongholds are counted among the neighbours of the ship's current
            // region, not the destination's; an empty destination adds 10 more, e.g. two such
            // neighbours and no enemies give 12.
            var castlesStrongholds = ours.Count(location => playmat.HasCastleOrStronghold(location));
            if (numEnemyUnits == 0) {
                val += 10+castlesStrongholds;
            }
            else
            {
                val+= castlesStrongholds;
            }
            return new SimpleAIChoice(mapLocation.EntityID, val);
        }
        
        /// <summary>
        /// Choose resolution for port units
        /// </summary>
        /// <param name="marchInfo"></param>
        /// <param name="ship"></param>
        /// <param name="mapLocation"></param>
        /// <returns></returns>
        private SimpleAIChoice MarchGetPortResolution(MarchInfo marchInfo, Entity ship, Entity mapLocation)
        {
            var onlyUnitLeft = marchInfo.entities.Count(ent => ent.Parent == marchInfo.startingRegion) == 1;
            var powerCount = player.PowerPool.Children.Count;
            // A port is only emptied when the player holds at least five power tokens; otherwise
            // every allowed port move gets the same minimal score of 1.
            if (onlyUnitLeft&&powerCount<5) {
                return new SimpleAIChoice(null, -1);
            }
            return new SimpleAIChoice(mapLocation.EntityID, 1);
        }
    }
}
