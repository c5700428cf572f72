/*
 * Defines the Westeros card archetype with ID 7, recording its title, description, image, phase,
 * frame, a wildling-attack flag and one ability ID as attributes in its constructor.
 */
using System.Collections.Generic;
using IronCanis.match.ai;
using Canis.attributes;
using Canis.utils;
using IronCanis.data.attributes;
using IronCanis.data;
using Canis.entities;
using IronCanis.archetypes.neutralForceTokens;
using IronCanis.archetypes.cardArchs;
using IronCanis.abilities.WesterosAbilities;
using Canis.utils.localization;
using Canis.utils.ids;
using IronCanis.match;

namespace IronCanis.archetypes.cardArchs
{
    public class AThroneofBlades : IronArchetype
	{
		public static ArchetypeID archID = new ArchetypeID (7);

		public AThroneofBlades ()
		{
			archetypeID = archID;
			Has (IronAttributes.ArchID, archetypeID);
			Has (TCAttributes.Name, new LocalizableText ("athroneofblades.title"));
			Has(IronAttributes.Description, new LocalizableText("athroneofblades.description"));
			Has (IronAttributes.Image, "T_crd_westeros_throneofblades");
			// The explicit type arguments store these values as int?, CardFrames? and bool?, not
			// as the non-nullable types the literals would infer.
			Has<int?> (IronAttributes.Phase, 1);
			Has<CardFrames?> (IronAttributes.CardFrame, CardFrames.Westeros);
			Has<bool?> (IronAttributes.IsWildlingAttack, true);
			Has (IronAttributes.AbilityIDs, new List<AbilityID> {
                AThroneOfBladesAbility.AbilityID
            });
		}
	}
}
