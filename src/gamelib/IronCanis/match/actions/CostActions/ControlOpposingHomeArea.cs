/*
 * Passes when the given house controls at least one area that is the home area of another house.
 * The test runs in CanBePaid, and execute yields no actions.
 */
using System.Collections.Generic;
using System.Linq;
using Canis;
using Canis.actions;
using Canis.attributes;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match;
using IronCanis.match.entities;

namespace gamelib.IronCanis.match.actions.CostActions
{
    public class ControlOpposingHomeArea : CostAction
    {
        private FamilyHouses house;

        public ControlOpposingHomeArea(FamilyHouses house, Match m) : base(m)
        {
            this.house = house;
        }

        public override bool CanBePaid(Canis.context.Context context)
        {
            var match = (IronMatch)Match;
            var playmat = (IronPlaymat)Match.Playmat;
            var player = match.GetPlayerFromHouse(house);
            return player.GetControlledNodes().Any(
                node =>
                {
                    // Areas without a HomeArea attribute read as None, so neutral areas fail, and
                    // so does the house's own home area. A house that holds only its own home is
                    // refused.
                    var home = node.GetAttributeValue(IronAttributes.HomeArea, FamilyHouses.None);
                    return home != FamilyHouses.None && home != house;
                });
        }

        public override IEnumerable<Action> execute()
        {
            yield break;
        }
    }
}
