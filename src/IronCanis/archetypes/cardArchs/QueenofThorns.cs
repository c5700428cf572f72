/*
 * Defines a Tyrell house card archetype with strength 0 and one ability. The onAbilityCreated
 * override tags that ability with HouseAbilityType ImmediateChosenAction. The constructor sets all
 * other data (ID, title, description and image key) through Has calls.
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
    public class QueenofThorns : IronArchetype
    {
        public static ArchetypeID archID = new ArchetypeID(36);

		public QueenofThorns() {
        	archetypeID = archID;
        	Has(ArchID, archetypeID);
        	Has(TCAttributes.Name, new LocalizableText("queenofthorns.title"));
        	Has(Description, new LocalizableText("queenofthorns.description"));
        	Has(Image, "T_crd_tyrell_queenofthorns");
        	// Strength is 0, so any effect this card has comes from its ability rather than from a
        	// combat number.
        	Has(Strength, 0);
        	Has(IronAttributes.House, Tyrell);
        	Has(CardFrame, CardFrames.House);
        	Has(AbilityIDs, new List<AbilityID> {QueenofThornsAbility.AbilityID});
        }
        protected override void onAbilityCreated(int index, Canis.entities.AbilityDefinition ability) {
			// Index 0 is the sole entry in AbilityIDs, so this is the only ability that receives
			// the ImmediateChosenAction type.
			if(index.Equals(0)) {
				ability.Has(HouseAbilityType, ImmediateChosenAction);
			}
        }
    }
}
