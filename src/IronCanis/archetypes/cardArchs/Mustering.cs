/*
 * Defines a Westeros-framed archetype with Phase 1, a localized title and description, an image
 * key, and the single MusteringAbility. It has no onAbilityCreated override, so that ability keeps
 * whatever attributes it is created with.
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
    public class Mustering : IronArchetype
    {
        public static ArchetypeID archID = new ArchetypeID(30);

		public Mustering() {
        	archetypeID = archID;
        	Has(ArchID, archetypeID);
        	Has(TCAttributes.Name, new LocalizableText("mustering.title"));
        	Has(Description, new LocalizableText("mustering.description"));
        	Has(Image, "T_crd_westeros_mustering");
        	// Phase is stored as a plain integer; the other Westeros cards here use 3.
        	Has(Phase, 1);
        	Has(CardFrame, Westeros);
        	Has(AbilityIDs, new List<AbilityID> {MusteringAbility.AbilityID});
        }
    }
}
