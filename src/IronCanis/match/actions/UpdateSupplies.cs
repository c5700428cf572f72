/*
 * For each player in turn order, sums the Supply values of all nodes they control, writes the
 * total to the player's Supply attribute, and counts the WELL_STOCKED achievement when the total
 * reaches 6.
 */
using System.Collections.Generic;
using System.Linq;
using Canis;
using Canis.actions;
using IronCanis.data.attributes;
using IronCanis.match.entities;
using Canis.entities;
using Canis.utils;
using IronCanis.data;
using IronCanis.data.constants;
using IronCanis.achievements;

namespace IronCanis.match.actions
{
	//get supplies from node -> pass it to players
	public class UpdateSupplies : Action
    {
        public UpdateSupplies(Canis.Match m): base(m) { }

        public override IEnumerable<Action> execute()
        {
            foreach(var player in ((IronMatch)Match).TurnOrderedPlayers)
            {
                var nodes = player.GetControlledNodes();
                var supplyCount = nodes.Sum(area => area.GetAttributeValue(IronAttributes.Supply, 0));

                yield return ActionDecorators.Targeting(new ChangeAttribute<int?>(IronAttributes.Supply, supplyCount, Match), player);

                // Example: controlled nodes with supply 2, 1 and 3 give 6, which increments the
                // achievement; a total of 5 would not. The increment runs directly, not as a
                // yielded action.
                if(supplyCount >= 6){
                    player.achievements.incrementCount(IronAchievements.WELL_STOCKED, 1);
                }
            }
        }
    }
}
