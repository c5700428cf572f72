/*
 * Defines a Wildling-framed card archetype. Its constructor records the archetype ID, localized
 * title, winning and losing descriptions, image key and three ability IDs as attributes through
 * Has calls. An override then adds the SimultaneousWildlingLoss flag to the ability created at
 * index 2.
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

namespace IronCanis.archetypes.cardArchs
{
    public class MammothRiders : IronArchetype
    {
        /// <summary>
        /// A static field, so every instance shares this ID; the constructor copies it into
        /// archetypeID and then into the ArchID attribute so the two always agree.
        /// </summary>
        public static ArchetypeID archID = new ArchetypeID(26);

		public MammothRiders() {
        	archetypeID = archID;
        	Has(ArchID, archetypeID);
        	Has(TCAttributes.Name, new LocalizableText("mammothriders.title"));
        	Has(CardFrame, Wildling);
        	Has(Description, new LocalizableText("mammothriders.winningdescription"));
        	Has(Description2, new LocalizableText("mammothriders.losingdescription"));
        	Has(Image, "T_crd_Wildling_mammothriders");
        	Has(AbilityIDs, new List<AbilityID> {MammothRidersAbility0.AbilityID,MammothRidersAbility1.AbilityID,MammothRidersAbility2.AbilityID});
        }
        protected override void onAbilityCreated(int index, Canis.entities.AbilityDefinition ability) {
            // Only index 2 gets the flag, which is the third AbilityID listed if indices follow
            // list order; indices 0 and 1 keep their defaults.
            if(index.Equals(2)) {
				ability.Has(SimultaneousWildlingLoss, true);
			}
        }
    }
}
