/*
 * Defines the Mountains of the Moon map node: a land region with one supply and no power. It has
 * no port, castle or stronghold, and borders five nodes.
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
    public class TheMountainsoftheMoonMapNode : IronMapNodeArchetype
    {
        public TheMountainsoftheMoonMapNode()
        {
            archetypeID = archID;
            Has(IronAttributes.ArchID, archetypeID);
            // The index member is written TheMountainsOfTheMoon, with capitals that differ from
            // the class name and the localization key below.
            Has(IronAttributes.Index, IronNodeIndex.TheMountainsOfTheMoon);
            Has(TCAttributes.Name, new LocalizableText("mapNode.TheMountainsoftheMoon"));
            Has(IronAttributes.Power, 0);
            Has(IronAttributes.Supply, 1);
            Has(IronAttributes.IronType, IronTypes.Land);
            Has(IronAttributes.HasPort, false);
            Has(IronAttributes.HasCastle, false);
            Has(IronAttributes.HasStronghold, false);
            // The Narrow Sea, the Eyrie, the Fingers and the Twins each list this node in their
            // own lists.
            Has(TCAttributes.NeighborArchs, new List<ArchetypeID> { TheNarrowSeaMapNode.archID, TheEyrieMapNode.archID, TheFingersMapNode.archID, TheTwinsMapNode.archID, CrackclawPointMapNode.archID });
        }

        public static ArchetypeID archID = new ArchetypeID(208);
    }
}
