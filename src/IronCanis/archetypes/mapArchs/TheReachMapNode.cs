/*
 * Defines the Reach map node: a land region with a castle but no power, supply, port or
 * stronghold, bordering seven nodes.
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
    public class TheReachMapNode : IronMapNodeArchetype
    {
        public TheReachMapNode()
        {
            archetypeID = archID;
            Has(IronAttributes.ArchID, archetypeID);
            Has(IronAttributes.Index, IronNodeIndex.TheReach);
            Has(TCAttributes.Name, new LocalizableText("mapNode.TheReach"));
            Has(IronAttributes.Power, 0);
            Has(IronAttributes.Supply, 0);
            Has(IronAttributes.IronType, IronTypes.Land);
            Has(IronAttributes.HasPort, false);
            // This castle comes with zero power and zero supply, unlike the Eyrie, whose castle
            // comes with one of each.
            Has(IronAttributes.HasCastle, true);
            Has(IronAttributes.HasStronghold, false);
            // The Boneway is listed here and lists the Reach in turn, so the two are linked in
            // both directions.
            Has(TCAttributes.NeighborArchs, new List<ArchetypeID> { HighgardenMapNode.archID, SearoadMarchesMapNode.archID, BlackwaterMapNode.archID, KingswoodMapNode.archID, KingsLandingMapNode.archID, TheBonewayMapNode.archID, DornishMarchesMapNode.archID});
        }

        public static ArchetypeID archID = new ArchetypeID(210);
    }
}
