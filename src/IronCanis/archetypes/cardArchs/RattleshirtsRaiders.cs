/*
 * Defines a Wildling-framed archetype with winning and losing descriptions and three abilities.
 * Its onAbilityCreated override flags only the ability created at index 2 with
 * SimultaneousWildlingLoss, following the same pattern as the other three-ability Wildling cards.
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
    public class RattleshirtsRaiders : IronArchetype
    {
        /// <summary>
        /// Static and shared; the constructor writes it to archetypeID first, then stores it as the
        /// ArchID attribute.
        /// </summary>
        public static ArchetypeID archID = new ArchetypeID(39);

		public RattleshirtsRaiders() {
        	archetypeID = archID;
        	Has(ArchID, archetypeID);
        	Has(TCAttributes.Name, new LocalizableText("rattleshirtsraiders.title"));
        	Has(CardFrame, Wildling);
        	Has(Description, new LocalizableText("rattleshirtsraiders.winningdescription"));
        	Has(Description2, new LocalizableText("rattleshirtsraiders.losingdescription"));
        	Has(Image, "T_crd_Wildling_rattleshirtsraiders");
        	Has(AbilityIDs, new List<AbilityID> {RattleshirtsRaidersAbility0.AbilityID,RattleshirtsRaidersAbility1.AbilityID,RattleshirtsRaidersAbility2.AbilityID});
        }
        protected override void onAbilityCreated(int index, Canis.entities.AbilityDefinition ability) {
            // The third listed ability is flagged if indices follow list order; indices 0 and 1
            // pass through unchanged.
            if(index.Equals(2)) {
				ability.Has(SimultaneousWildlingLoss, true);
			}
        }
    }
}
