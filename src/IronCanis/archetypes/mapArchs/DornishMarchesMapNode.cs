/*
 * Describes the Dornish Marches map region as a land node with power 1, no supply, and no port,
 * castle or stronghold. The constructor sets these attribute values and the six regions it
 * borders. Among them are Three Towers and The Boneway, which also have neutral force tokens.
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
    public class DornishMarchesMapNode : IronMapNodeArchetype
    {
        public DornishMarchesMapNode()
        {
            // This must come before the ArchID Has call, which copies archetypeID.
            archetypeID = archID;

            Has<ArchetypeID>(IronAttributes.ArchID, archetypeID);
            Has<IronNodeIndex?>(IronAttributes.Index, IronNodeIndex.DornishMarches);
            Has<LocalizableText>(TCAttributes.Name, new LocalizableText("mapNode.DornishMarches"));
            Has<int?>(IronAttributes.Power, 1);
            Has<int?>(IronAttributes.Supply, 0);
            Has<IronTypes?>(IronAttributes.IronType, IronTypes.Land);
            Has<bool?>(IronAttributes.HasPort, false);
            Has<bool?>(IronAttributes.HasCastle, false);
            Has<bool?>(IronAttributes.HasStronghold, false);

            // Neighbors are referenced through each class's static archID field, so reading them
            // does not construct those nodes.
            Has<List<ArchetypeID>>(TCAttributes.NeighborArchs, new List<ArchetypeID>() {
                HighgardenMapNode.archID, OldtownMapNode.archID, ThreeTowersMapNode.archID, PrincesPassMapNode.archID, TheBonewayMapNode.archID, TheReachMapNode.archID});
        }

        public static ArchetypeID archID = new ArchetypeID(175);
    }
}
