/*
 * Builds a private objective card archetype from constant data. The constructor copies archID to
 * the instance, then registers localization keys, equal point values for four houses, the frame,
 * one ability ID and the MostKnights tag.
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
    public class AFFCCavalryCharge : IronArchetype
    {
        public AFFCCavalryCharge()
        {
            archetypeID = archID;
            Has(IronAttributes.ArchID, archetypeID);
            Has(TCAttributes.Name, new LocalizableText("IronCanis.archetypes.cardArchs.AFeastForCrows.objectives.AFFCCavalryCharge.name"));
            Has(IronAttributes.Description, new LocalizableText("IronCanis.archetypes.cardArchs.AFeastForCrows.objectives.AFFCCavalryCharge.description"));
            // All four point values are 1; each is cast to int?, so the stored value has the
            // nullable type.
            Has(IronAttributes.AFFCArrynPoints, (int?)1);
            Has(IronAttributes.AFFCBaratheonPoints, (int?)1);
            Has(IronAttributes.AFFCLannisterPoints, (int?)1);
            Has(IronAttributes.AFFCStarkPoints, (int?)1);
            Has(IronAttributes.CardFrame, (CardFrames?)CardFrames.PrivateObjective);
            Has(IronAttributes.AbilityIDs, new List<AbilityID>
                {
                AFFCCavalryChargeAbility.AbilityID,
                });
            Has(IronAttributes.ObjectiveTags, new List<AFFCObjectiveTags>
                {
                AFFCObjectiveTags.MostKnights
                });
        }

        /// <summary>
        /// Public and static, so other code can read the ID without creating an instance.
        /// </summary>
        public static ArchetypeID archID = new ArchetypeID(315);
    }
}
