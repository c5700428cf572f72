/*
 * Defines the Eyrie map node: a land region with a castle, worth one power and one supply. It has
 * no port or stronghold and has two neighbours.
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
    public class TheEyrieMapNode : IronMapNodeArchetype
    {
        public TheEyrieMapNode()
        {
            // Assigned before the ArchID attribute below, which takes its value from this field.
            archetypeID = archID;
            Has(IronAttributes.ArchID, archetypeID);
            Has(IronAttributes.Index, IronNodeIndex.TheEyrie);
            Has(TCAttributes.Name, new LocalizableText("mapNode.TheEyrie"));
            Has(IronAttributes.Power, 1);
            Has(IronAttributes.Supply, 1);
            Has(IronAttributes.IronType, IronTypes.Land);
            Has(IronAttributes.HasPort, false);
            Has(IronAttributes.HasCastle, true);
            Has(IronAttributes.HasStronghold, false);
            // Both neighbours, the Narrow Sea and the Mountains of the Moon, list this node in
            // their own neighbour lists.
            Has(TCAttributes.NeighborArchs, new List<ArchetypeID> { TheNarrowSeaMapNode.archID, TheMountainsoftheMoonMapNode.archID});

        }

        public static ArchetypeID archID = new ArchetypeID(205);
    }
}
