/*
 * Condition-only cost that passes when the house has exactly amount friendly war pieces in the map
 * node at index; it yields no actions.
 */
using System.Linq;
using System.Collections.Generic;
using Canis.actions;
using Canis.context;
using IronCanis.match;
using IronCanis.data;
using IronCanis.match.entities;

namespace gamelib.IronCanis.match.actions.CostActions
{
    public class UnitsAtLocation : CostAction
    {
        private FamilyHouses house;
        private int amount;
        private IronNodeIndex index;

        public UnitsAtLocation(FamilyHouses house, int amount, IronNodeIndex index, Canis.Match m) : base(m)
        {
            this.house = house;
            this.amount = amount;
            this.index = index;
        }

        public override bool CanBePaid(Context context)
        {
            var im = (IronMatch)Match;
            var playmat = (IronPlaymat)Match.Playmat;

            // The node is looked up each time CanBePaid runs, so the check reflects the map as it
            // stands at that moment.
            var node = playmat.GetMapNodeWithIndex(index);

            var pieces = playmat.FriendlyWarPieces(house, node);

            // Equality, not a minimum: with amount 2, one or three pieces in the node both fail.
            return pieces.Count() == amount;
        }

        public override IEnumerable<Action> execute()
        {
            yield break;
        }
    }
}
