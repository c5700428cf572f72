/*
 * Requires a house to control at least a given number of areas that the playmat reports as having
 * a castle or a stronghold. CanBePaid does the count, and execute yields nothing.
 */
using System.Collections.Generic;
using System.Linq;
using Canis;
using Canis.actions;
using IronCanis.data;
using IronCanis.match;
using IronCanis.match.entities;

namespace gamelib.IronCanis.match.actions.CostActions
{
    public class ControlledCastlesOrStrongholds : CostAction
    {
        private FamilyHouses house;
        private int amount;

        public ControlledCastlesOrStrongholds(FamilyHouses house, int count, Canis.Match m)
            : base(m)
        {
            this.house = house;
            amount = count;
        }

        public override bool CanBePaid(Canis.context.Context context)
        {
            var match = (IronMatch)Match;
            var playmat = (IronPlaymat)Match.Playmat;
            var numCastles = match.GetPlayerFromHouse(house)
                .GetControlledNodes()
                .Count(node => playmat.HasCastleOrStronghold(node));
            return numCastles >= amount;
        }

        public override IEnumerable<Action> execute()
        {
            yield break;
        }
    }
}
