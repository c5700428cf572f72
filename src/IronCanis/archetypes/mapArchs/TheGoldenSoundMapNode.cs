/*
 * Defines the Golden Sound map node: a sea region with no power, supply, port, castle or
 * stronghold, touching five nodes.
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
    public class TheGoldenSoundMapNode : IronMapNodeArchetype
    {
        public TheGoldenSoundMapNode()
        {
            archetypeID = archID;
            Has(IronAttributes.ArchID, archetypeID);
            Has(IronAttributes.Index, IronNodeIndex.TheGoldenSound);
            Has(TCAttributes.Name, new LocalizableText("mapNode.TheGoldenSound"));
            Has(IronAttributes.Power, 0);
            Has(IronAttributes.Supply, 0);
            // Every sea node in these files, this one included, sets power and supply to 0 and all
            // three building flags to false.
            Has(IronAttributes.IronType, IronTypes.Sea);
            Has(IronAttributes.HasPort, false);
            Has(IronAttributes.HasCastle, false);
            Has(IronAttributes.HasStronghold, false);
            Has(TCAttributes.NeighborArchs, new List<ArchetypeID> { IronmansBayMapNode.archID, SunsetSeaMapNode.archID, RiverrunMapNode.archID, LannisportMapNode.archID, SearoadMarchesMapNode.archID });


        }

        /// <summary>
        /// Static ID, also copied into archetypeID at the start of the constructor above.
        /// </summary>
        public static ArchetypeID archID = new ArchetypeID(207);
    }
}
