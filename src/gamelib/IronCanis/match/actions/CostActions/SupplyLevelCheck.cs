/*
 * Condition-only cost that passes when the given house's player has a Supply attribute of at least
 * amount; it yields no actions.
 */
using System.Collections.Generic;
using Canis.actions;
using Canis.context;
using IronCanis.match;
using IronCanis.data;
using IronCanis.data.attributes;

namespace gamelib.IronCanis.match.actions.CostActions
{
    public class SupplyLevelCheck : CostAction
    {
        private FamilyHouses house;
        private int amount;

        public SupplyLevelCheck(FamilyHouses house, int amount, Canis.Match m) : base(m)
        {
            this.house = house;
            this.amount = amount;
        }

        public override bool CanBePaid(Context context)
        {
            var im = (IronMatch)Match;
            var player = im.GetPlayerFromHouse(house);

            // A player with no Supply attribute counts as 0, so only an amount of 0 or below
            // passes; supply 3 passes amount 3 but fails 4.
            var supply = player.GetAttributeValue<int>(IronAttributes.Supply, 0);

            return supply >= amount;
        }

        public override IEnumerable<Action> execute()
        {
            yield break;
        }
    }
}
