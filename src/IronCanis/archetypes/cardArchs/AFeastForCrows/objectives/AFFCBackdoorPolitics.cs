/*
 * Registers a private objective card archetype with name and description keys, point values for
 * four houses, the PrivateObjective frame and one ability ID. It attaches neither an area list nor
 * objective tags.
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
    public class AFFCBackdoorPolitics : IronArchetype
    {
        public AFFCBackdoorPolitics()
        {
            archetypeID = archID;
            Has(IronAttributes.ArchID, archetypeID);
            Has(TCAttributes.Name, new LocalizableText("IronCanis.archetypes.cardArchs.AFeastForCrows.objectives.AFFCBackdoorPolitics.name"));
            Has(IronAttributes.Description, new LocalizableText("IronCanis.archetypes.cardArchs.AFeastForCrows.objectives.AFFCBackdoorPolitics.description"));
            // The four values are equal at 2 each, twice the 1 used by the uniform-valued cards
            // such as AFFCCavalryCharge.
            Has(IronAttributes.AFFCArrynPoints, (int?)2);
            Has(IronAttributes.AFFCBaratheonPoints, (int?)2);
            Has(IronAttributes.AFFCLannisterPoints, (int?)2);
            Has(IronAttributes.AFFCStarkPoints, (int?)2);
            Has(IronAttributes.CardFrame, (CardFrames?)CardFrames.PrivateObjective);
            Has(IronAttributes.AbilityIDs, new List<AbilityID>
                {
                AFFCBackdoorPoliticsAbility.AbilityID,
                });
        }

        public static ArchetypeID archID = new ArchetypeID(319);
    }
}
