/*
 * Defines a Westeros-framed archetype with Phase 3 and a single ability. It also sets
 * IsWildlingAttack to true, the only card in this group that records that attribute.
 */
using Canis.attributes;
using Canis.utils.ids;
using Canis.utils.localization;
using IronCanis.abilities.WesterosAbilities;
using IronCanis.data;
using IronCanis.data.attributes;
using System.Collections.Generic;
using static IronCanis.data.attributes.IronAttributes;
using static IronCanis.data.CardFrames;

namespace IronCanis.archetypes.cardArchs
{
    public class RainsofAutumn : IronArchetype
    {
        public static ArchetypeID archID = new ArchetypeID(37);

		public RainsofAutumn() {
        	archetypeID = archID;
        	Has(ArchID, archetypeID);
        	Has(TCAttributes.Name, new LocalizableText("rainsofautumn.title"));
        	Has(Description, new LocalizableText("rainsofautumn.description"));
        	Has(Image, "T_crd_westeros_rainsofautumn");
        	Has(Phase, 3);
        	Has(CardFrame, Westeros);
        	// Of the archetypes defined here, only this one stores IsWildlingAttack; code reading
        	// that attribute sees true only for this card among them.
        	Has(IsWildlingAttack, true);
        	Has(AbilityIDs, new List<AbilityID> {RainsofAutumnAbility.AbilityID});
        }
    }
}
