/*
 * Sets up one private objective card archetype with fixed data. The constructor stores the static
 * archID as the instance ID, then attaches localization keys, four house point values, the frame,
 * a single linked ability and the HighSupply tag.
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
    public class AFFCAmpleHarvest : IronArchetype
    {
        public AFFCAmpleHarvest()
        {
            // archID is a static field, so its initializer has already run before any instance is
            // built, and this copy never sees it unset.
            archetypeID = archID;
            Has(IronAttributes.ArchID, archetypeID);
            Has(TCAttributes.Name, new LocalizableText("IronCanis.archetypes.cardArchs.AFeastForCrows.objectives.AFFCAmpleHarvest.name"));
            Has(IronAttributes.Description, new LocalizableText("IronCanis.archetypes.cardArchs.AFeastForCrows.objectives.AFFCAmpleHarvest.description"));
            Has(IronAttributes.AFFCArrynPoints, (int?)2);
            Has(IronAttributes.AFFCBaratheonPoints, (int?)1);
            Has(IronAttributes.AFFCLannisterPoints, (int?)1);
            Has(IronAttributes.AFFCStarkPoints, (int?)1);
            Has(IronAttributes.CardFrame, (CardFrames?)CardFrames.PrivateObjective);
            Has(IronAttributes.AbilityIDs, new List<AbilityID>
                {
                AFFCAmpleHarvestAbility.AbilityID,
                });
            Has(IronAttributes.ObjectiveTags, new List<AFFCObjectiveTags>
                {
                AFFCObjectiveTags.HighSupply
                });
        }

        public static ArchetypeID archID = new ArchetypeID(307);
    }
}
