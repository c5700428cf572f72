/*
 * Defines the Sunspear neutral force token for 4 to 5 players, at strength 5 with the neutral
 * house. Its lower bound starts one above SunspearOne's maximum of 3. Read as inclusive, the two
 * ranges leave no gap and no overlap for 1 to 5 players.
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
    public class SunspearTwo : IronArchetype
    {
        public SunspearTwo()
        {
            archetypeID = archID;

            Has<ArchetypeID>(IronAttributes.ArchID, archetypeID);
            Has<LocalizableText>(TCAttributes.Name, new LocalizableText("mapNode.Sunspear"));
            // This token is stronger than SunspearOne, which passes 0.
            Has<int?>(IronAttributes.Strength, 5);
            Has<int?>(IronAttributes.MinPlayers, 4);
            Has<int?>(IronAttributes.MaxPlayers, 5);
            Has<data.IronNodeIndex?>(IronAttributes.Index, data.IronNodeIndex.Sunspear);
            Has<data.IronTypes?>(IronAttributes.IronType, data.IronTypes.NeutralForceToken);
            Has<data.FamilyHouses?>(IronAttributes.House, data.FamilyHouses.NeutralForce);

        }
        public static ArchetypeID archID = new ArchetypeID(160);
    }
}
