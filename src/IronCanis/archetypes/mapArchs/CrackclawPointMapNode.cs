/*
 * Describes Crackclaw Point as a land node with a castle but no power, supply, port or stronghold.
 * The constructor stores these values and seven bordering regions, which is the longest neighbor
 * list among the map nodes here. The neighbors mix land and sea, for example Blackwater and
 * Blackwater Bay.
 */
using Canis.attributes;
using Canis.utils.ids;
using Canis.utils.localization;
using IronCanis.data;
using IronCanis.data.attributes;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace IronCanis.archetypes.mapArchs
{
    public class CrackclawPointMapNode : IronMapNodeArchetype
    {
        public CrackclawPointMapNode()
        {
            // This has to come before the ArchID line, which reads archetypeID.
            archetypeID = archID;

            Has<ArchetypeID>(IronAttributes.ArchID, archetypeID);
            Has<IronNodeIndex?>(IronAttributes.Index, IronNodeIndex.CrackclawPoint);
            Has<LocalizableText>(TCAttributes.Name, new LocalizableText("mapNode.CrackclawPoint"));
            Has<int?>(IronAttributes.Power, 0);
            Has<int?>(IronAttributes.Supply, 0);
            Has<IronTypes?>(IronAttributes.IronType, IronTypes.Land);
            Has<bool?>(IronAttributes.HasPort, false);
            // This is the only map node here whose HasCastle is true.
            Has<bool?>(IronAttributes.HasCastle, true);
            Has<bool?>(IronAttributes.HasStronghold, false);

            // The list includes both Blackwater and Blackwater Bay, and each of them names this
            // node back.
            Has<List<ArchetypeID>>(TCAttributes.NeighborArchs, new List<ArchetypeID>() {
                HarrenhalMapNode.archID, TheNarrowSeaMapNode.archID, ShipbreakerBayMapNode.archID, BlackwaterBayMapNode.archID, KingsLandingMapNode.archID, BlackwaterMapNode.archID, TheMountainsoftheMoonMapNode.archID});
        }

        public static ArchetypeID archID = new ArchetypeID(174);
    }
}
