/*
 * Defines the West Summer Sea map node: a sea region with no power, supply, port, castle or
 * stronghold. It touches eight nodes, the second-longest list here after the Narrow Sea.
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
    public class WestSummerSeaMapNode : IronMapNodeArchetype
    {
        public WestSummerSeaMapNode()
        {
            archetypeID = archID;
            Has(IronAttributes.ArchID, archetypeID);
            Has(IronAttributes.Index, IronNodeIndex.WestSummerSea);
            Has(TCAttributes.Name, new LocalizableText("mapNode.WestSummerSea"));
            Has(IronAttributes.Power, 0);
            Has(IronAttributes.Supply, 0);
            // As with each sea node in these files, the flags below are all false and no port
            // direction is set.
            Has(IronAttributes.IronType, IronTypes.Sea);
            Has(IronAttributes.HasPort, false);
            Has(IronAttributes.HasCastle, false);
            Has(IronAttributes.HasStronghold, false);
            // Three Towers is the only entry whose class appears here, and it names this node in
            // its own list.
            Has(TCAttributes.NeighborArchs, new List<ArchetypeID> { EastSummerSeaMapNode.archID, StarfallMapNode.archID, ThreeTowersMapNode.archID, RedwyneStraightsMapNode.archID, TheArborMapNode.archID, HighgardenMapNode.archID, SearoadMarchesMapNode.archID, SunsetSeaMapNode.archID});
        }

        public static ArchetypeID archID = new ArchetypeID(215);
    }
}
