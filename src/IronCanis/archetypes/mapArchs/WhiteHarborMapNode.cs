/*
 * Defines White Harbor: a land map node with a castle and a port, no power, supply or stronghold,
 * and five neighbours.
 */
using IronCanis.data;
using IronCanis.data.attributes;
using Canis.attributes;
using Canis.utils.localization;
using Canis.utils.ids;
using System.Collections.Generic;
using System;

namespace IronCanis.archetypes.mapArchs
{
    public class WhiteHarborMapNode : IronMapNodeArchetype
    {
        public WhiteHarborMapNode()
        {
            archetypeID = archID;
            Has(IronAttributes.ArchID, archetypeID);
            Has(IronAttributes.Index, IronNodeIndex.WhiteHarbor);
            Has(TCAttributes.Name, new LocalizableText("mapNode.WhiteHarbor"));
            Has(IronAttributes.Power, 0);
            Has(IronAttributes.Supply, 0);
            Has(IronAttributes.IronType, IronTypes.Land);
            // White Harbor is the only node in these files with a port, and the only one that sets
            // PortSeaDirection.
            Has(IronAttributes.HasPort, true);
            // The port direction points at the Narrow Sea, which is also in the neighbour list
            // below, so the port opens onto an adjacent sea node.
            Has(IronAttributes.PortSeaDirection, TheNarrowSeaMapNode.archID);
            Has(IronAttributes.HasCastle, true);
            Has(IronAttributes.HasStronghold, false);
            Has(TCAttributes.NeighborArchs, new List<ArchetypeID> { WinterfellMapNode.archID, TheShiveringSeaMapNode.archID, WidowsWatchMapNode.archID, TheNarrowSeaMapNode.archID, MoatCailinMapNode.archID});
        }

        public static ArchetypeID archID = new ArchetypeID(216);
    }
}
