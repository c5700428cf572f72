/*
 * Gives every player power for each controlled area with Power above zero, in turn order. Each
 * player also gains one token per controlled port whose linked sea holds no enemy war piece. Each
 * grant is a GainPowerToken, so it is capped by that house's tokens left in the shared pool. When
 * runPowerEffect is set, each grant is wrapped in a "ConsolidatePowerSequence" tied to the area.
 */
using System.Collections.Generic;
using System.Linq;
using Canis;
using Canis.actions;
using gamelib.IronCanis.entities;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match.entities;

namespace IronCanis.match.actions
{
    public class GainPowerForAll : Action
    {
        private readonly bool runPowerEffect;

        public GainPowerForAll(Match m, bool runPowerEffect = false) : base(m)
        {
            this.runPowerEffect = runPowerEffect;
        }

        public override IEnumerable<Action> execute()
        {
            var match = (IronMatch) Match;
            var playmat = match.IronPlaymat;
            foreach (var player in match.TurnOrderedPlayers)
            {
                var house = player.House();
                // A port gives one, as a consolidate order there does: not while an enemy ship is in its sea.
                var ports = player.GetControlledPorts().Where(port =>
                {
                    // The port's sea is found the same way as in ConsolidateOrder: direction, then
                    // archetype, then Index, then node. A missing sea node counts as unblocked.
                    var sea = match.Archetypes.Get(port.Parent.PortSeaDirection())
                        .GetAttributeValue(IronAttributes.Index, IronNodeIndex.None);
                    var seaNode = playmat.GetMapNodeWithIndex(sea);
                    return seaNode == null || !playmat.EnemyWarPieceExists(house, seaNode);
                });
                // Ports are appended after the areas with Power, so the areas' grants come first
                // for each player.
                foreach (var area in player.GetControlledNodes().Where(node => node.Power() > 0).Concat(ports))
                {
                    var sh = new SequenceHelper("ConsolidatePowerSequence", Match);
                    sh.Has(IronAttributes.EntityIDAttribute, area.EntityID);
                    if (runPowerEffect)
                        yield return sh.Start();
                    // Ports give a flat 1, and other areas give their Power value.
                    yield return new GainPowerToken(Match, area.IronType() == IronTypes.Port ? 1 : area.Power()).Targeting(player);
                    if (runPowerEffect)
                        yield return sh.Stop();
                }
            }
        }
    }
}
