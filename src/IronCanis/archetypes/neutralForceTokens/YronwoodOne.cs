/*
 * Defines the Yronwood neutral force token for up to 3 players, with strength 0 and the neutral
 * house. YronwoodTwo takes over at 4 players with the same name key and node index.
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
    public class YronwoodOne : IronArchetype
    {
        public YronwoodOne()
        {
            // This is needed before the ArchID line, which passes archetypeID on.
            archetypeID = archID;

            Has<ArchetypeID>(IronAttributes.ArchID, archetypeID);
            Has<LocalizableText>(TCAttributes.Name, new LocalizableText("mapNode.Yronwood"));
            Has<int?>(IronAttributes.Strength, 0);
            Has<int?>(IronAttributes.MaxPlayers, 3);
            Has<data.IronNodeIndex?>(IronAttributes.Index, data.IronNodeIndex.Yronwood);
            Has<data.IronTypes?>(IronAttributes.IronType, data.IronTypes.NeutralForceToken);
            Has<data.FamilyHouses?>(IronAttributes.House, data.FamilyHouses.NeutralForce);

        }
        public static ArchetypeID archID = new ArchetypeID(168);
    }
}
