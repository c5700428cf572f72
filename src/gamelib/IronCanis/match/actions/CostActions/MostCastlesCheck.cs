/*
 * Condition-only cost that passes when the given house controls strictly more castle nodes than
 * every other player; it yields no actions, so paying it changes nothing.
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
    public class MostCastlesCheck : CostAction
    {
        private FamilyHouses house;

        public MostCastlesCheck(FamilyHouses house, Canis.Match m) : base(m)
        {
            this.house = house;
        }

        public override bool CanBePaid(Context context)
        {
            var im = (IronMatch)Match;
            var playmat = (IronPlaymat)Match.Playmat;
            var player = im.GetPlayerFromHouse(house);

            var count = player.GetControlledNodes().Count(node => playmat.HasCastle(node));
            
            
            // TurnOrderedPlayers includes the house's own player, which the inequality skips. Any
            // tie fails: 3 castles against a rival's 3 returns false, while 3 against 2 and 1
            // returns true.
            foreach(IronPlayer otherPlayer in im.TurnOrderedPlayers)
            {
                var castlesHad = otherPlayer.GetControlledNodes().Count(node => playmat.HasCastle(node));
                
                if(otherPlayer != player && castlesHad >= count)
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
