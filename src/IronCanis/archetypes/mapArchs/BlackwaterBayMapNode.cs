/*
 * Describes the Blackwater Bay map region as a sea node with zero power and supply and no port,
 * castle or stronghold, bordered by four regions. The constructor fixes every value, so each
 * instance carries the same data.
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
    public class BlackwaterBayMapNode : IronMapNodeArchetype
    {
        public BlackwaterBayMapNode()
        {
            // This is set first because the ArchID attribute below takes archetypeID, not archID
            // directly.
            archetypeID = archID;

            Has<ArchetypeID>(IronAttributes.ArchID, archetypeID);
            Has<IronNodeIndex?>(IronAttributes.Index, IronNodeIndex.BlackwaterBay);
            Has<LocalizableText>(TCAttributes.Name, new LocalizableText("mapNode.BlackwaterBay"));
            Has<int?>(IronAttributes.Power, 0);
            Has<int?>(IronAttributes.Supply, 0);
            Has<IronTypes?>(IronAttributes.IronType, IronTypes.Sea);
            Has<bool?>(IronAttributes.HasPort, false);
            Has<bool?>(IronAttributes.HasCastle, false);
            Has<bool?>(IronAttributes.HasStronghold, false);

            // CrackclawPointMapNode names this bay among its own neighbors, so the link is
            // recorded on both sides.
            Has<List<ArchetypeID>>(TCAttributes.NeighborArchs, new List<ArchetypeID>() {
                ShipbreakerBayMapNode.archID, KingswoodMapNode.archID, KingsLandingMapNode.archID, CrackclawPointMapNode.archID});
        }

        public static ArchetypeID archID = new ArchetypeID(171);
    }
}
