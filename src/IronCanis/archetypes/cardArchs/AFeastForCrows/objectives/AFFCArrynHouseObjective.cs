/*
 * Describes a house-bound public objective archetype. The constructor assigns the ID, ties the
 * card to FamilyHouses.Arryn and uses the PublicObjective frame. It sets only the Arryn point
 * value, alongside one ability, one objective area and one objective tag.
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
    public class AFFCArrynHouseObjective : IronArchetype
    {
        public AFFCArrynHouseObjective()
        {
            archetypeID = archID;
            Has(IronAttributes.ArchID, archetypeID);
            // These keys are the bare class name with a suffix, not the full namespace path the
            // private objectives use, so the localization data must hold entries under these
            // shorter keys.
            Has(TCAttributes.Name, new LocalizableText("AFFCArrynHouseObjective.name"));
            Has(IronAttributes.Description, new LocalizableText("AFFCArrynHouseObjective.description"));
            Has(IronAttributes.House, (FamilyHouses?)FamilyHouses.Arryn);
            Has(IronAttributes.CardFrame, (CardFrames?)CardFrames.PublicObjective);
            Has(IronAttributes.AFFCArrynPoints, (int?)1);
            Has(IronAttributes.AbilityIDs, new List<AbilityID>
            {
                AFFCHouseArrynAbility.AbilityID
            });
            Has(IronAttributes.AFFCObjectiveAreas, new List<IronNodeIndex>
            {
                IronNodeIndex.TheEyrie
            });
            Has(IronAttributes.ObjectiveTags, new List<AFFCObjectiveTags>
            {
                AFFCObjectiveTags.HighPower
            });
        }

        public static ArchetypeID archID = new ArchetypeID(291);
    }
}
