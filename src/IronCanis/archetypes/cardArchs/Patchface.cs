/*
 * Defines a Baratheon house card archetype with strength 0, a localized description and one
 * ability. The onAbilityCreated override tags that ability with HouseAbilityType
 * AfterDiscardCombat. Strength comes entirely from the constant set here, since no getSwords or
 * getFortifications override is given.
 */
using Canis.attributes;
using Canis.utils.ids;
using Canis.utils.localization;
using IronCanis.abilities.WesterosAbilities;
using IronCanis.data;
using IronCanis.data.attributes;
using System;
using System.Collections.Generic;
using static IronCanis.data.attributes.IronAttributes;
using static IronCanis.data.CardFrames;
using static IronCanis.data.FamilyHouses;
using static IronCanis.data.attributes.HouseCardAbilities;

namespace IronCanis.archetypes.cardArchs
{
    public class Patchface : IronArchetype
    {
        public static ArchetypeID archID = new ArchetypeID(33);

		public Patchface() {
        	archetypeID = archID;
        	Has(ArchID, archetypeID);
        	Has(TCAttributes.Name, new LocalizableText("patchface.title"));
        	Has(Description, new LocalizableText("patchface.description"));
        	Has(Image, "T_crd_baratheon_patchface");
        	// Strength 0 is stored explicitly rather than left unset.
        	Has(Strength, 0);
        	Has(IronAttributes.House, Baratheon);
        	Has(CardFrame, CardFrames.House);
        	Has(AbilityIDs, new List<AbilityID> {PatchfaceAbility.AbilityID});
        }
        protected override void onAbilityCreated(int index, Canis.entities.AbilityDefinition ability) {
			// Only one ability is listed, so index 0 covers it; any later index would be left
			// untagged.
			if(index.Equals(0)) {
				ability.Has(HouseAbilityType, AfterDiscardCombat);
			}
        }
    }
}
