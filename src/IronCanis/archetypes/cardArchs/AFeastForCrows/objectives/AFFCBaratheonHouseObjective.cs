/*
 * Defines the Baratheon public objective archetype. The constructor sets the ID, the Baratheon
 * house, the PublicObjective frame, a single point value, one ability ID and an area list.
 */
using Canis.attributes;
using Canis.utils.ids;
using Canis.utils.localization;
using IronCanis.abilities.AFeastForCrows.objectives;
using IronCanis.data;
using IronCanis.data.attributes;
using System.Collections.Generic;

namespace IronCanis.archetypes.cardArchs.AFeastForCrows.objectives
{
    public class AFFCBaratheonHouseObjective : IronArchetype
    {
        public AFFCBaratheonHouseObjective()
        {
            archetypeID = archID;
            Has(IronAttributes.ArchID, archetypeID);
            Has(TCAttributes.Name, new LocalizableText("AFFCBaratheonHouseObjective.name"));
            Has(IronAttributes.Description, new LocalizableText("AFFCBaratheonHouseObjective.description"));
            Has(IronAttributes.House, (FamilyHouses?)FamilyHouses.Baratheon);
            Has(IronAttributes.CardFrame, (CardFrames?)CardFrames.PublicObjective);
            // Only the Baratheon point attribute is set; the other three house point attributes
            // are not registered at all.
            Has(IronAttributes.AFFCBaratheonPoints, (int?)1);
            Has(IronAttributes.AbilityIDs, new List<AbilityID>
                {
                AFFCHouseBaratheonAbility.AbilityID,
                });
            // The list holds two nodes, Dragonstone and KingsLanding, where the Arryn house
            // objective lists only one.
            Has(IronAttributes.AFFCObjectiveAreas, new List<IronNodeIndex>
                {
                IronNodeIndex.Dragonstone,
                IronNodeIndex.KingsLanding
                });
        }

        public static ArchetypeID archID = new ArchetypeID(292);
    }
}
