/*
 * Condition-only cost comparing the number of child entities in each player's ShipPool; it yields
 * no actions when executed.
 */
using System.Collections.Generic;
using Canis.actions;
using Canis.context;
using IronCanis.match;
using IronCanis.match.entities;
using IronCanis.data;

namespace gamelib.IronCanis.match.actions.CostActions
{
    public class MostShipsOut : CostAction
    {
        private FamilyHouses house;

        

        public MostShipsOut(FamilyHouses house, Canis.Match m) : base(m)
        {
            this.house = house;
        }

        public override bool CanBePaid(Context context)
        {
            var im = (IronMatch)Match;
            var player = im.GetPlayerFromHouse(house);

            var count = player.ShipPool.Children.Count;
            
            // Returns false if any other player's pool holds as many entities or fewer, so it
            // passes only when every rival's pool is strictly larger. With 2 in this pool, rivals
            // holding 3 and 5 pass, while a rival holding 2 fails.
            foreach(IronPlayer otherPlayer in im.TurnOrderedPlayers)
            {
                var shipsHad = otherPlayer.ShipPool.Children.Count;
                
                if(otherPlayer != player && shipsHad <= count)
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
