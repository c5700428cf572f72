/*
 * Describes the Blackwater map region as a land node worth 2 supply and no power, with no port,
 * castle or stronghold. The constructor records these values by attribute key, along with the six
 * regions it borders.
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
    public class BlackwaterMapNode : IronMapNodeArchetype
    {
        public BlackwaterMapNode()
        {
            // archetypeID has to hold archID before the next line copies it into the ArchID
            // attribute.
            archetypeID = archID;

            Has<ArchetypeID>(IronAttributes.ArchID, archetypeID);
            Has<IronNodeIndex?>(IronAttributes.Index, IronNodeIndex.Blackwater);
            Has<LocalizableText>(TCAttributes.Name, new LocalizableText("mapNode.Blackwater"));
            Has<int?>(IronAttributes.Power, 0);
            // This is the only map node in this group with nonzero supply; the other five pass 0.
            Has<int?>(IronAttributes.Supply, 2);
            Has<IronTypes?>(IronAttributes.IronType, IronTypes.Land);
            Has<bool?>(IronAttributes.HasPort, false);
            Has<bool?>(IronAttributes.HasCastle, false);
            Has<bool?>(IronAttributes.HasStronghold, false);

            // This list and CrackclawPointMapNode's list each name the other, which keeps the
            // border two-way.
            Has<List<ArchetypeID>>(TCAttributes.NeighborArchs, new List<ArchetypeID>() {
                StoneySeptMapNode.archID, HarrenhalMapNode.archID, CrackclawPointMapNode.archID, SearoadMarchesMapNode.archID, TheReachMapNode.archID, KingsLandingMapNode.archID});
        }

        public static ArchetypeID archID = new ArchetypeID(172);
    }
}
