/*
 * For each player in turn order, sums the Supply attribute of every node they control and stores
 * the total on the player as SupplyAfterReconciliation, leaving the player's own Supply attribute
 * unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using Canis;
using Canis.actions;
using IronCanis.data.attributes;
using IronCanis.match.entities;
using Canis.entities;

namespace IronCanis.match.actions
{
	//Updates players potential supply
	public class UpdatePlayersPotentialSupply : Action
    {
        public UpdatePlayersPotentialSupply(Canis.Match m): base(m) { }

        public override IEnumerable<Action> execute()
        {
            foreach(var p in ((IronMatch)Match).TurnOrderedPlayers)
            {
                var ownedNodes = p.GetControlledNodes();
                // Nodes without a Supply value count as 0, and a player controlling no nodes gets
                // 0.
                var ourSupplyAmount = ownedNodes.Sum(area => area.GetAttributeValue(IronAttributes.Supply, 0));

                yield return ActionDecorators.Targeting(new ChangeAttribute<int?>(IronAttributes.SupplyAfterReconciliation, ourSupplyAmount, Match), p);
            }
        }
    }
}
