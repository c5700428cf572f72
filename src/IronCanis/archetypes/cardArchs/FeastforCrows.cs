/*
 * Defines a Westeros-frame card archetype for phase 3 that is flagged as a wildling attack. It
 * carries one ability, FeastforCrowsAbility.
 */
using System.Collections.Generic;
using Canis.attributes;
using Canis.utils.ids;
using Canis.utils.localization;
using IronCanis.abilities.WesterosAbilities;
using IronCanis.data;
using IronCanis.data.attributes;

namespace IronCanis.archetypes.cardArchs
{
    public class FeastforCrows : IronArchetype
    {
        public static ArchetypeID archID = new ArchetypeID(20);
            
        public FeastforCrows()
        {
            archetypeID = archID;
            Has(IronAttributes.ArchID, archetypeID);
            Has(TCAttributes.Name, new LocalizableText("feastforcrows.title"));
            Has(IronAttributes.Description, new LocalizableText("feastforcrows.description"));
            Has(IronAttributes.Image, "T_crd_westeros_feastforcrows");
            // Phase 3 is shared with LastDaysofSummerThree, but that archetype does not set
            // IsWildlingAttack.
            Has(IronAttributes.Phase, 3);
            Has(IronAttributes.CardFrame, CardFrames.Westeros);
            Has(IronAttributes.IsWildlingAttack, true);
            Has(IronAttributes.AbilityIDs, new List<AbilityID>{FeastforCrowsAbility.AbilityID});
        }
    }
}
