/*
 * Checks that a house controls one specific map area, looked up on the playmat by its node index.
 * The check lives in CanBePaid, and execute yields no actions.
 */
using System.Collections.Generic;
using System.Linq;
using Canis;
using Canis.context;
using Canis.actions;
using Canis.attributes;
using IronCanis.data;
using IronCanis.match;
using IronCanis.match.entities;
using Canis.entities;

namespace gamelib.IronCanis.match.actions.CostActions
{
    public class LocationCostAction : CostAction
    {
        
        private FamilyHouses house;
        private IronNodeIndex nodeIndex;

        public LocationCostAction(FamilyHouses house, IronNodeIndex nodeIndex, Canis.Match m) : base(m)
        {
            this.house = house;
            this.nodeIndex = nodeIndex;
        }

        public override bool CanBePaid(Context context)
        {
            var playmat = (IronPlaymat)Match.Playmat;
            var match = (IronMatch)Match;
            var node = playmat.GetMapNodeWithIndex(nodeIndex);
            var controlledNodes = match.GetPlayerFromHouse(house).GetControlledNodes();
            // Nodes are matched by EntityID rather than by object reference, so any controlled
            // node that carries the same ID as the looked-up node satisfies the cost.
            return controlledNodes.Any(n => n.EntityID == node.EntityID);
        }

        public override IEnumerable<Action> execute()
        {
            yield break;
        }
    }
}
