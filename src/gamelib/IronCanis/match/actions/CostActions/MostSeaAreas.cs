/*
 * Condition-only cost that passes when the given house controls strictly more Sea-type nodes than
 * every other player. Nodes without an IronType attribute read as None and are not counted. It
 * yields no actions.
 */
using System.Linq;
using System.Collections.Generic;
using Canis.actions;
using Canis.context;
using IronCanis.match;
using IronCanis.match.entities;
using IronCanis.data;
using IronCanis.data.attributes;

namespace gamelib.IronCanis.match.actions.CostActions
{
    public class MostSeaAreas : CostAction
    {
        private FamilyHouses house;

        public MostSeaAreas(FamilyHouses house, Canis.Match m) : base(m)
        {
            this.house = house;
        }

        public override bool CanBePaid(Context context)
        {
            var im = (IronMatch)Match;
            var player = im.GetPlayerFromHouse(house);

            var count = player.GetControlledNodes().Count(node => node.GetAttributeValue<IronTypes>(IronAttributes.IronType, IronTypes.None) == IronTypes.Sea);
            
            // Skips the house's own player; a rival holding as many sea nodes or more fails the
            // check, so 2 against 2 returns false and 3 against 2 returns true.
            foreach(IronPlayer otherPlayer in im.TurnOrderedPlayers)
            {
                var seaAreasHad = otherPlayer.GetControlledNodes().Count(node => node.GetAttributeValue<IronTypes>(IronAttributes.IronType, IronTypes.None) == IronTypes.Sea);
                
                if(otherPlayer != player && seaAreasHad >= count)
                    return false;
            }

            return true;
        }

        public override IEnumerable<Action> execute()
        {
            yield break;
        }
    }
}
