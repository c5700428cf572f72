/*
 * Condition-only cost that passes when the given house's player controls strictly more ports, as
 * counted by GetControlledPorts, than every other player; it yields no actions.
 */
using System.Linq;
using System.Collections.Generic;
using Canis.actions;
using Canis.context;
using IronCanis.match;
using IronCanis.match.entities;
using IronCanis.data;

namespace gamelib.IronCanis.match.actions.CostActions
{
    public class MostPortsCheck : CostAction
    {
        private FamilyHouses house;

        

        public MostPortsCheck(FamilyHouses house, Canis.Match m) : base(m)
        {
            this.house = house;
        }

        public override bool CanBePaid(Context context)
        {
            var im = (IronMatch)Match;
            var player = im.GetPlayerFromHouse(house);

            var count = player.GetControlledPorts().Count();
            
            // Any rival with an equal or larger port count fails the check, so 2 ports against a
            // rival's 2 returns false; the house's own player is skipped.
            foreach(IronPlayer otherPlayer in im.TurnOrderedPlayers)
            {
                var portsHad = otherPlayer.GetControlledPorts().Count();
                
                if(otherPlayer != player && portsHad >= count)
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
