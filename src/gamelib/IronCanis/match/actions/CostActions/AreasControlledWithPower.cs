/*
 * Checks that a house controls at least a set number of areas carrying a positive Power attribute.
 * CanBePaid counts those areas, and execute yields nothing, so meeting the cost consumes nothing.
 */
using System.Collections.Generic;
using System.Linq;
using Canis;
using Canis.actions;
using Canis.attributes;
using Canis.context;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match;
using IronCanis.match.entities;

namespace gamelib.IronCanis.match.actions.CostActions
{
    public class AreasControlledWithPower : CostAction
    {
        private FamilyHouses house;
        private int amount;

        public AreasControlledWithPower(FamilyHouses house, int count, Canis.Match m)
            : base(m)
        {
            this.house = house;
            amount = count;
        }

        public override bool CanBePaid(Context context)
        {
            var match = (IronMatch)Match;
            var nodes = match.GetPlayerFromHouse(house).GetControlledNodes();
            // Areas with no Power attribute default to 0 and are not counted. With amount 2,
            // controlling three areas with power 1, 0 and 2 counts 2 and passes.
            var powerNodes = nodes.Count(
                node => node.GetAttributeValue(IronAttributes.Power, 0) > 0);
            return powerNodes >= amount;
        }

        public override IEnumerable<Action> execute()
        {
            yield break;
        }
    }
}
