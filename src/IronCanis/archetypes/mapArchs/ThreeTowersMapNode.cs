/*
 * Defines the Three Towers map node: a land region with one supply and no power. It has no port,
 * castle or stronghold, and borders five nodes.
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
    public class ThreeTowersMapNode : IronMapNodeArchetype
    {
        public ThreeTowersMapNode()
        {
            archetypeID = archID;
            Has(IronAttributes.ArchID, archetypeID);
            Has(IronAttributes.Index, IronNodeIndex.ThreeTowers);
            Has(TCAttributes.Name, new LocalizableText("mapNode.ThreeTowers"));
            Has(IronAttributes.Power, 0);
            Has(IronAttributes.Supply, 1);
            Has(IronAttributes.IronType, IronTypes.Land);
            Has(IronAttributes.HasPort, false);
            Has(IronAttributes.HasCastle, false);
            Has(IronAttributes.HasStronghold, false);
            // The West Summer Sea is the only one of these five whose class appears here, and it
            // lists Three Towers in return, so that link runs both ways.
            Has(TCAttributes.NeighborArchs, new List<ArchetypeID> { RedwyneStraightsMapNode.archID, OldtownMapNode.archID, DornishMarchesMapNode.archID, PrincesPassMapNode.archID, WestSummerSeaMapNode.archID});
        }

        /// <summary>
        /// Static, so the ID exists before any Three Towers node is built.
        /// </summary>
        public static ArchetypeID archID = new ArchetypeID(214);
    }
}
