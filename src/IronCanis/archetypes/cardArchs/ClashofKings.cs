/*
 * Defines a Westeros-frame card archetype that has a Phase value instead of a house or strength.
 * It carries one ability, ClashofKingsAbility, and has no onAbilityCreated override.
 */
using System.Collections.Generic;
using Canis.attributes;
using Canis.utils.ids;
using Canis.utils.localization;
using IronCanis.abilities.WesterosAbilities;
using IronCanis.data;
using IronCanis.data.attributes;
using IronCanis.match.ai;

namespace IronCanis.archetypes.cardArchs
{
    public class ClashofKings : IronArchetype
    {
        public static ArchetypeID archID = new ArchetypeID(12);
            
        public ClashofKings()
        {
            archetypeID = archID;
            Has(IronAttributes.ArchID, archetypeID);
            Has(TCAttributes.Name, new LocalizableText("clashofkings.title"));
            Has(IronAttributes.Description, new LocalizableText("clashofkings.description"));
            Has(IronAttributes.Image, "T_crd_westeros_clashofkings");
            // Phase is set here where house cards set Strength and House instead; the two kinds of
            // card use different attribute sets.
            Has(IronAttributes.Phase, 2);
            Has(IronAttributes.CardFrame, CardFrames.Westeros);
            Has(IronAttributes.AbilityIDs, new List<AbilityID>{ClashofKingsAbility.AbilityID});
        }
    }
}
