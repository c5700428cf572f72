/*
 * Defines a private objective card archetype entirely through its constructor. It assigns the
 * static ID to the instance, then registers localization keys, point values for all four houses,
 * the PrivateObjective frame, one ability ID and the single area TheArbor.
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
    public class AFFCArborGold : IronArchetype
    {
        public AFFCArborGold()
        {
            archetypeID = archID;
            Has(IronAttributes.ArchID, archetypeID);
            // The keys are the full namespace plus the class name with a .name or .description
            // suffix. They are plain string literals, so renaming or moving the class does not
            // change them.
            Has(TCAttributes.Name, new LocalizableText("IronCanis.archetypes.cardArchs.AFeastForCrows.objectives.AFFCArborGold.name"));
            Has(IronAttributes.Description, new LocalizableText("IronCanis.archetypes.cardArchs.AFeastForCrows.objectives.AFFCArborGold.description"));
            Has(IronAttributes.AFFCArrynPoints, (int?)4);
            Has(IronAttributes.AFFCBaratheonPoints, (int?)2);
            Has(IronAttributes.AFFCLannisterPoints, (int?)1);
            Has(IronAttributes.AFFCStarkPoints, (int?)2);
            Has(IronAttributes.CardFrame, (CardFrames?)CardFrames.PrivateObjective);
            Has(IronAttributes.AbilityIDs, new List<AbilityID>
                {
                AFFCArborGoldAbility.AbilityID,
                });
            Has(IronAttributes.AFFCObjectiveAreas, new List<IronNodeIndex>
                {
                IronNodeIndex.TheArbor
                });
        }

        public static ArchetypeID archID = new ArchetypeID(316);
    }
}
