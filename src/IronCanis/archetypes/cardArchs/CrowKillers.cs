/*
 * Defines a Wildling-frame card archetype with two description texts and three abilities.
 * onAbilityCreated adds an extra flag to the third ability only.
 */
using System.Collections.Generic;
using Canis.attributes;
using Canis.entities;
using Canis.utils.ids;
using Canis.utils.localization;
using IronCanis.abilities.WesterosAbilities;
using IronCanis.data;
using IronCanis.data.attributes;

namespace IronCanis.archetypes.cardArchs
{
    public class CrowKillers : IronArchetype
    {
        public static ArchetypeID archID = new ArchetypeID(13);
            
        public CrowKillers()
        {
            archetypeID = archID;
            Has(IronAttributes.ArchID, archetypeID);
            Has(TCAttributes.Name, new LocalizableText("crowkillers.title"));
            Has(IronAttributes.CardFrame, CardFrames.Wildling);
            // Description holds the winning text and Description2 the losing text, going by their
            // localization keys.
            Has(IronAttributes.Description, new LocalizableText("crowkillers.winningdescription"));
            Has(IronAttributes.Description2, new LocalizableText("crowkillers.losingdescription"));
            Has(IronAttributes.Image, "T_crd_Wildling_crowkillers");
            // The order of this list matters: the index check in onAbilityCreated is meant to
            // single out the third entry.
            Has(IronAttributes.AbilityIDs, new List<AbilityID>
            {
                CrowKillersAbility0.AbilityID,
                CrowKillersAbility1.AbilityID,
                CrowKillersAbility2.AbilityID
                });
        }

        protected override void onAbilityCreated(int index, AbilityDefinition ability)
        {
            // Only index 2 gets SimultaneousWildlingLoss set to true; indexes 0 and 1 are left
            // untouched.
            if (index == 2)
                ability.Has(IronAttributes.SimultaneousWildlingLoss, true);
        }
    }
}
