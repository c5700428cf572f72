/*
 * Defines another Wildling-framed archetype that mirrors the other three-ability Wildling cards:
 * the constructor stores its ID, title, winning and losing descriptions, image key and ability
 * list as attributes. The onAbilityCreated override then marks only the ability at index 2 with
 * SimultaneousWildlingLoss.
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
    public class MassingontheMilkwater : IronArchetype
    {
        /// <summary>
        /// Static and shared by all instances; the constructor copies it into archetypeID before
        /// recording it under ArchID.
        /// </summary>
        public static ArchetypeID archID = new ArchetypeID(28);

		public MassingontheMilkwater() {
        	archetypeID = archID;
        	Has(ArchID, archetypeID);
        	Has(TCAttributes.Name, new LocalizableText("massingonthemilkwater.title"));
        	Has(CardFrame, Wildling);
        	Has(Description, new LocalizableText("massingonthemilkwater.winningdescription"));
        	Has(Description2, new LocalizableText("massingonthemilkwater.losingdescription"));
        	Has(Image, "T_crd_Wildling_massingonthemilkwater");
        	Has(AbilityIDs, new List<AbilityID> {MassingontheMilkwaterAbility0.AbilityID,MassingontheMilkwaterAbility1.AbilityID,MassingontheMilkwaterAbility2.AbilityID});
        }
        protected override void onAbilityCreated(int index, Canis.entities.AbilityDefinition ability) {
            // Indices 0 and 1 are left as created; only index 2 gets SimultaneousWildlingLoss set
            // to true.
            if(index.Equals(2)) {
				ability.Has(SimultaneousWildlingLoss, true);
			}
        }
    }
}
