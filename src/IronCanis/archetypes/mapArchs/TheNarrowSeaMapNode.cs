/*
 * Defines the Narrow Sea map node: a sea region with no power, supply, port, castle or stronghold.
 * At ten entries, it has the longest neighbour list in these files.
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
    public class TheNarrowSeaMapNode : IronMapNodeArchetype
    {
        public TheNarrowSeaMapNode()
        {
            archetypeID = archID;
            Has(IronAttributes.ArchID, archetypeID);
            Has(IronAttributes.Index, IronNodeIndex.TheNarrowSea);
            Has(TCAttributes.Name, new LocalizableText("mapNode.TheNarrowSea"));
            Has(IronAttributes.Power, 0);
            Has(IronAttributes.Supply, 0);
            Has(IronAttributes.IronType, IronTypes.Sea);
            Has(IronAttributes.HasPort, false);
            Has(IronAttributes.HasCastle, false);
            Has(IronAttributes.HasStronghold, false);
            // The list runs onto a second line. Each neighbour here whose class appears in these
            // files, from the Shivering Sea to the Eyrie, names the Narrow Sea in its own list.
            Has(TCAttributes.NeighborArchs, new List<ArchetypeID> { TheShiveringSeaMapNode.archID, WidowsWatchMapNode.archID, WhiteHarborMapNode.archID, MoatCailinMapNode.archID, TheTwinsMapNode.archID,
            TheFingersMapNode.archID, TheMountainsoftheMoonMapNode.archID, TheEyrieMapNode.archID, CrackclawPointMapNode.archID, ShipbreakerBayMapNode.archID});

        }

        public static ArchetypeID archID = new ArchetypeID(209);
    }
}
