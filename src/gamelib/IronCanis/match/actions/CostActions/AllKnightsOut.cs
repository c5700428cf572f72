/*
 * Checks whether the player of a given house has no pieces left in its knight pool. The whole
 * check is done in CanBePaid, and executing the cost yields no actions, so nothing is spent.
 */
using System.Collections.Generic;
using Canis;
using Canis.context;
using Canis.actions;
using Canis.entities;
using IronCanis.data;
using IronCanis.match;
using IronCanis.match.entities;

namespace gamelib.IronCanis.match.actions.CostActions
{
    public class AllKnightsOut : CostAction
    {
        private FamilyHouses house;

        public AllKnightsOut(FamilyHouses house, Canis.Match m) : base(m)
        {
            this.house = house;
        }

        public override bool CanBePaid(Context context)
        {
            var match = (IronMatch)Match;
            var playmat = (IronPlaymat)Match.Playmat;
            var player = match.GetPlayerFromHouse(house);

            // True only when the pool's child list is empty; a single remaining knight makes it
            // false.
            return Utils.ListUtil.IsEmpty(player.KnightPool.Children);
        }

        public override IEnumerable<Action> execute()
        {
            yield break;
        }
    }
}
