using System.Collections.Generic;
using Canis.actions;
using Canis.context;
using IronCanis.match;
using IronCanis.match.entities;
using IronCanis.data;

namespace gamelib.IronCanis.match.actions.CostActions
{
    /// <summary>
    /// Condition-only cost that passes when the given house's PowerPool holds strictly more child
    /// entities than the pool of every other player; execute yields nothing.
    /// </summary>
    public class MostPowerTokens : CostAction
    {
        private FamilyHouses house;

        public MostPowerTokens(FamilyHouses house, Canis.Match m) : base(m)
        {
            this.house = house;
        }

        public override bool CanBePaid(Context context)
        {
            var im = (IronMatch)Match;
            var player = im.GetPlayerFromHouse(house);

            var count = player.PowerPool.Children.Count;
            
            // Counts are the pool's direct children, and the house's own entry is skipped. So 5
            // against a rival's 5 returns false, and 5 against 4 returns true.
            foreach(IronPlayer otherPlayer in im.TurnOrderedPlayers)
            {
                var tokensHad = otherPlayer.PowerPool.Children.Count;
                
                if(otherPlayer != player && tokensHad >= count)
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
