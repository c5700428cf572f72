/*
 * Defines a Westeros-frame card archetype for phase 2 that is flagged as a wildling attack. It
 * carries one ability, DarkWingsDarkWordsAbility.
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
    public class DarkWingsDarkWords : IronArchetype
    {
        public static ArchetypeID archID = new ArchetypeID(16);
        
        public DarkWingsDarkWords()
        {
            archetypeID = archID;
            Has(IronAttributes.ArchID, archetypeID);
            Has(TCAttributes.Name, new LocalizableText("darkwingsdarkwords.title"));
            Has(IronAttributes.Description, new LocalizableText("darkwingsdarkwords.description"));
            Has(IronAttributes.Image, "T_crd_westeros_darkwingsdarkwords");
            Has(IronAttributes.Phase, 2);
            Has(IronAttributes.CardFrame, CardFrames.Westeros);
            // Among the phase 2 Westeros archetypes shown, this flag is set here and in
            // LastDaysofSummerTwo but not in ClashofKings or GameofThrones.
            Has(IronAttributes.IsWildlingAttack, true);
            Has(IronAttributes.AbilityIDs, new List<AbilityID>{DarkWingsDarkWordsAbility.AbilityID});
        }
    }
}
