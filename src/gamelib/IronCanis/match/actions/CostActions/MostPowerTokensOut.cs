/*
 * Condition-only cost that passes when the given house has strictly more Power-type entities
 * placed on map nodes than every other house. The counting is done by GetPowerTokensInPlay, and
 * execute yields no actions.
 */
using System.Collections.Generic;
using Canis.actions;
using Canis.context;
using IronCanis.match;
using IronCanis.match.entities;
using IronCanis.data;
using IronCanis.data.attributes;

namespace gamelib.IronCanis.match.actions.CostActions
{
    public class MostPowerTokensOut : CostAction
    {
        private FamilyHouses house;

        public MostPowerTokensOut(FamilyHouses house, Canis.Match m) : base(m)
        {
            this.house = house;
        }

        public override bool CanBePaid(Context context)
        {
            var im = (IronMatch)Match;
            var playmat = (IronPlaymat)Match.Playmat;
            var player = im.GetPlayerFromHouse(house);

            var count = GetPowerTokensInPlay(house, playmat);
            
            foreach(IronPlayer otherPlayer in im.TurnOrderedPlayers)
            {
                var otherHouse = otherPlayer.ourHouse;
                // Players are told apart by object, while each count uses the player's ourHouse
                // field. Since the test is count <= tokensHad, a tie such as 4 against 4 returns
                // false.
                if(otherPlayer != player)
                { 

                    var tokensHad = GetPowerTokensInPlay(otherHouse, playmat);

                    if(count <= tokensHad)
                        return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Visits only the direct children of each map node, counting entities whose IronType is
        /// Power and whose House matches. The whole map is walked on each call, so CanBePaid walks
        /// it once for the given house and once per other player.
        /// </summary>
        public int GetPowerTokensInPlay(FamilyHouses house, IronPlaymat ip)
        {
            int pCount = 0;
            foreach(var node in ip.Map.Children)
            {
                foreach(var entity in node.Children)
                {
                    if(entity.GetAttributeValue<IronTypes>(IronAttributes.IronType, IronTypes.None) == IronTypes.Power)
                    {
                        if(entity.GetAttributeValue<FamilyHouses>(IronAttributes.House, FamilyHouses.None) == house)
                            pCount++;
                    }
                }
            }
            return pCount;
        }

        public override IEnumerable<Action> execute()
        {
            yield break;
        }
    }
}
