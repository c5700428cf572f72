/*
 * Defines a Westeros-framed archetype with Phase 3, a localized title and description, an image
 * key, and the single PuttotheSwordAbility. No onAbilityCreated override is present, so the
 * ability is used as created.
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
    public class PuttotheSword : IronArchetype
    {
        public static ArchetypeID archID = new ArchetypeID(35);

		public PuttotheSword() {
        	archetypeID = archID;
        	Has(ArchID, archetypeID);
        	Has(TCAttributes.Name, new LocalizableText("puttothesword.title"));
        	Has(Description, new LocalizableText("puttothesword.description"));
        	Has(Image, "T_crd_westeros_windowofpeace");
        	// Phase holds the integer 3, the same value RainsofAutumn uses.
        	Has(Phase, 3);
        	Has(CardFrame, Westeros);
        	Has(AbilityIDs, new List<AbilityID> {PuttotheSwordAbility.AbilityID});
        }
    }
}
