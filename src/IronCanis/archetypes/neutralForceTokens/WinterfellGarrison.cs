/*
 * Defines the garrison at Winterfell, with strength 2 and the Winterfell node index, typed as a
 * garrison. Like SunspearGarrison, it sets no player bounds and no House, so it has no One/Two
 * split.
 */
using Canis.attributes;
using Canis.utils.ids;
using Canis.utils.localization;
using IronCanis.data.attributes;
using System;
using System.Linq;
using UnityEngine;

namespace IronCanis.archetypes.neutralForceTokens
{
    public class WinterfellGarrison : IronArchetype
    {
        public WinterfellGarrison()
        {
            archetypeID = archID;

            Has<ArchetypeID>(IronAttributes.ArchID, archetypeID);
            // This uses the Winterfell map node's name key.
            Has<LocalizableText>(TCAttributes.Name, new LocalizableText("mapNode.Winterfell"));
            Has<int?>(IronAttributes.Strength, 2);
            Has<data.IronNodeIndex?>(IronAttributes.Index, data.IronNodeIndex.Winterfell);
            Has<data.IronTypes?>(IronAttributes.IronType, data.IronTypes.Garrison);

        }
        public static ArchetypeID archID = new ArchetypeID(167);
    }
}
