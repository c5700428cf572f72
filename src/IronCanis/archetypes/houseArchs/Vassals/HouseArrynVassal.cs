/*
 * Builds the Arryn vassal archetype under ID 324. It sets a name, house, supply 4, score 0, three
 * track positions and an Eyrie garrison. Unlike the other vassals here, it sets no starting
 * footmen, ships or knights, and like them it attaches no deck.
 */
using System.Collections.Generic;
using System.Linq;
using Canis.attributes;
using Canis.utils.ids;
using Canis.utils.localization;
using IronCanis.archetypes.neutralForceTokens;
using IronCanis.data;
using IronCanis.data.attributes;

namespace IronCanis.archetypes.houseArchs.Vassals {
    public class HouseArrynVassal : IronArchetype {
        public static readonly ArchetypeID archID = new ArchetypeID(324);

        public HouseArrynVassal() {
            archetypeID = archID;

            // Joining the enum value to a string calls its ToString, so the name is the member
            // name followed by " Vassal".
            Has<LocalizableText>(TCAttributes.Name, new LocalizableText(FamilyHouses.Arryn + " Vassal"));
            Has<FamilyHouses?>(IronAttributes.House, FamilyHouses.Arryn);

            Has<int?>(IronAttributes.Supply, 4);
            // A score of 0 is the lowest score among the vassals shown.
            Has<int?>(IronAttributes.Score, 0);

            Has<int?>(IronAttributes.IronThroneSpot, 2);
            Has<int?>(IronAttributes.FiefdomSpot, 1);
            Has<int?>(IronAttributes.KingsCourtSpot, 0);

            Has<List<ArchetypeID>>(IronAttributes.GarrisonID, new[] { AFFCTheEyrieGarrison.archID }.ToList());
        }
    }
}
