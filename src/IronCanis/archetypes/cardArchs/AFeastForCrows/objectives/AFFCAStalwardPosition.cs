/*
 * Builds the card archetype registered under ID 296 by filling it with attributes in its
 * constructor: localized name and description keys, point values for four houses, a
 * private-objective frame, one ability ID and one objective tag. It sets no AFFCObjectiveAreas
 * list.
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
    public class AFFCAStalwardPosition : IronArchetype
    {
        public AFFCAStalwardPosition()
        {
            archetypeID = archID;
            Has(IronAttributes.ArchID, archetypeID);
            Has(TCAttributes.Name, new LocalizableText("IronCanis.archetypes.cardArchs.AFeastForCrows.objectives.AFFCAStalwardPosition.name"));
            Has(IronAttributes.Description, new LocalizableText("IronCanis.archetypes.cardArchs.AFeastForCrows.objectives.AFFCAStalwardPosition.description"));
            // Each point value is cast to int?, so the argument has the nullable type rather than
            // plain int; across the four houses the values run 3, 2, 1, 1.
            Has(IronAttributes.AFFCArrynPoints, (int?)3);
            Has(IronAttributes.AFFCBaratheonPoints, (int?)2);
            Has(IronAttributes.AFFCLannisterPoints, (int?)1);
            Has(IronAttributes.AFFCStarkPoints, (int?)1);
            Has(IronAttributes.CardFrame, (CardFrames?)CardFrames.PrivateObjective);
            Has(IronAttributes.AbilityIDs, new List<AbilityID>
                {
                AFFCAStalwardPositionAbility.AbilityID,
                });
            Has(IronAttributes.ObjectiveTags, new List<AFFCObjectiveTags>
                {
                AFFCObjectiveTags.MostStrongholds
                });
        }

        public static ArchetypeID archID = new ArchetypeID(296);
    }
}
