/*
 * Describes the Castle Black map region as a land node with power 1, no supply, and none of the
 * port, castle or stronghold flags set. The constructor attaches these values and the four regions
 * it touches, including the Bay of Ice sea node.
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
    public class CastleBlackMapNode : IronMapNodeArchetype
    {
        public CastleBlackMapNode()
        {
            // This is assigned before any Has call, so the ArchID attribute receives this class's
            // id rather than whatever the base field held.
            archetypeID = archID;

            Has<ArchetypeID>(IronAttributes.ArchID, archetypeID);
            Has<IronNodeIndex?>(IronAttributes.Index, IronNodeIndex.CastleBlack);
            Has<LocalizableText>(TCAttributes.Name, new LocalizableText("mapNode.CastleBlack"));
            Has<int?>(IronAttributes.Power, 1);
            Has<int?>(IronAttributes.Supply, 0);
            Has<IronTypes?>(IronAttributes.IronType, IronTypes.Land);
            Has<bool?>(IronAttributes.HasPort, false);
            Has<bool?>(IronAttributes.HasCastle, false);
            Has<bool?>(IronAttributes.HasStronghold, false);

            // BayofIceMapNode lists this node in return, so the border can be looked up from
            // either side.
            Has<List<ArchetypeID>>(TCAttributes.NeighborArchs, new List<ArchetypeID>() {
                BayofIceMapNode.archID, WinterfellMapNode.archID, KarholdMapNode.archID, TheShiveringSeaMapNode.archID});
        }

        public static ArchetypeID archID = new ArchetypeID(173);
    }
}
