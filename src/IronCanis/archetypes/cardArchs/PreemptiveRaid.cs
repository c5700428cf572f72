/*
 * Defines a Wildling-framed archetype with winning and losing descriptions and two ability IDs.
 * Unlike the three-ability Wildling cards, it has no onAbilityCreated override, so neither ability
 * gets SimultaneousWildlingLoss from this class.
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
    public class PreemptiveRaid : IronArchetype
    {
        public static ArchetypeID archID = new ArchetypeID(34);

		public PreemptiveRaid() {
        	archetypeID = archID;
        	Has(ArchID, archetypeID);
        	Has(TCAttributes.Name, new LocalizableText("preemptiveraid.title"));
        	Has(CardFrame, Wildling);
        	Has(Description, new LocalizableText("preemptiveraid.winningdescription"));
        	Has(Description2, new LocalizableText("preemptiveraid.losingdescription"));
        	Has(Image, "T_crd_Wildling_preemptiveraid");
        	// Only two ability IDs are listed, so there is no index 2 to flag even if the override
        	// pattern used by the other Wildling cards were added.
        	Has(AbilityIDs, new List<AbilityID> {PreemptiveRaidAbility0.AbilityID,PreemptiveRaidAbility1.AbilityID});
        }
    }
}
