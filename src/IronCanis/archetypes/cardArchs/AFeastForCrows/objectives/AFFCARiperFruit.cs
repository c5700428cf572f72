/*
 * Defines one private objective card archetype as a fixed set of attribute values. The constructor
 * copies the static archID into the instance, then registers localized name and description keys,
 * four per-house point values, a PrivateObjective frame, one ability ID and a single node,
 * Winterfell, in AFFCObjectiveAreas.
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
    public class AFFCARiperFruit : IronArchetype
    {
        public AFFCARiperFruit()
        {
            // Must run before the ArchID registration below, because that call reads archetypeID
            // rather than archID.
            archetypeID = archID;
            Has(IronAttributes.ArchID, archetypeID);
            Has(TCAttributes.Name, new LocalizableText("IronCanis.archetypes.cardArchs.AFeastForCrows.objectives.AFFCARiperFruit.name"));
            Has(IronAttributes.Description, new LocalizableText("IronCanis.archetypes.cardArchs.AFeastForCrows.objectives.AFFCARiperFruit.description"));
            Has(IronAttributes.AFFCArrynPoints, (int?)1);
            Has(IronAttributes.AFFCBaratheonPoints, (int?)2);
            Has(IronAttributes.AFFCLannisterPoints, (int?)2);
            // Stark gets an explicit 0, so the attribute is present with value zero rather than
            // missing.
            Has(IronAttributes.AFFCStarkPoints, (int?)0);
            Has(IronAttributes.CardFrame, (CardFrames?)CardFrames.PrivateObjective);
            Has(IronAttributes.AbilityIDs, new List<AbilityID>
                {
                AFFCARiperFruitAbility.AbilityID,
                });
            Has(IronAttributes.AFFCObjectiveAreas, new List<IronNodeIndex>
                {
                IronNodeIndex.Winterfell
                });
        }

        public static ArchetypeID archID = new ArchetypeID(297);
    }
}
