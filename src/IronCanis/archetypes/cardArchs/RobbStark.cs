/*
 * Defines a Stark house card archetype with strength 3 and one ability. The onAbilityCreated
 * override tags that ability with HouseAbilityType WinCombat, the same type used by
 * RenlyBaratheon. The constructor sets ID, title, description and image key through Has calls.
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
    public class RobbStark : IronArchetype
    {
        public static ArchetypeID archID = new ArchetypeID(41);

		public RobbStark() {
        	archetypeID = archID;
        	Has(ArchID, archetypeID);
        	Has(TCAttributes.Name, new LocalizableText("robbstark.title"));
        	Has(Description, new LocalizableText("robbstark.description"));
        	Has(Image, "T_crd_stark_robb");
        	// Fixed strength 3; no combat-dependent overrides adjust it for the AI.
        	Has(Strength, 3);
        	Has(IronAttributes.House, Stark);
        	Has(CardFrame, CardFrames.House);
        	Has(AbilityIDs, new List<AbilityID> {RobbStarkAbility.AbilityID});
        }
        protected override void onAbilityCreated(int index, Canis.entities.AbilityDefinition ability) {
			// Only index 0 exists in the ability list, so that ability alone receives the
			// WinCombat type.
			if(index.Equals(0)) {
				ability.Has(HouseAbilityType, WinCombat);
			}
        }
    }
}
