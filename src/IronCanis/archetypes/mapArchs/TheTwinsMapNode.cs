/*
 * Defines the Twins map node: a land region worth one power and no supply. It has no port, castle
 * or stronghold, and has five neighbours.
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
    public class TheTwinsMapNode : IronMapNodeArchetype
    {
        public TheTwinsMapNode()
        {
            archetypeID = archID;
            Has(IronAttributes.ArchID, archetypeID);
            Has(IronAttributes.Index, IronNodeIndex.TheTwins);
            Has(TCAttributes.Name, new LocalizableText("mapNode.TheTwins"));
            // One of three nodes here with a power of 1, the others being the Boneway and the
            // Eyrie; every other node sets 0.
            Has(IronAttributes.Power, 1);
            Has(IronAttributes.Supply, 0);
            Has(IronAttributes.IronType, IronTypes.Land);
            Has(IronAttributes.HasPort, false);
            Has(IronAttributes.HasCastle, false);
            Has(IronAttributes.HasStronghold, false);
            // The Narrow Sea, the Fingers and the Mountains of the Moon each list the Twins in
            // their own lists.
            Has(TCAttributes.NeighborArchs, new List<ArchetypeID> { MoatCailinMapNode.archID, TheNarrowSeaMapNode.archID, TheFingersMapNode.archID,
            TheMountainsoftheMoonMapNode.archID, SeagardMapNode.archID});
        }

        public static ArchetypeID archID = new ArchetypeID(213);
    }
}
