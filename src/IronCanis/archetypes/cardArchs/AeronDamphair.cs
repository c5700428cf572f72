/*
 * Defines a Greyjoy house card archetype with ID 1 and strength 0, and attaches one ability, which
 * the onAbilityCreated override tags with a house-ability timing once that ability definition
 * exists.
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
    public class AeronDamphair : IronArchetype
	{
		public static ArchetypeID archID = new ArchetypeID (1);

		public AeronDamphair ()
		{
			archetypeID = archID;
			Has (IronAttributes.ArchID, archetypeID);
			Has (TCAttributes.Name, new LocalizableText ("aerondamphair.title"));
			Has(IronAttributes.Description, new LocalizableText("aerondamphair.description"));
			Has (IronAttributes.Image, "T_crd_greyjoy_aeron");
			// Strength 0 is a real value; stored as int?, it stays distinct from a strength that
			// was never set.
			Has<int?> (IronAttributes.Strength, 0);
			Has<FamilyHouses?> (IronAttributes.House, FamilyHouses.Greyjoy);
			Has<CardFrames?> (IronAttributes.CardFrame, CardFrames.House);
			Has (IronAttributes.AbilityIDs, new List<AbilityID> {
                AeronDamphairAbility.AbilityID
            });
		}

		/// <summary>
		/// Runs with each created ability and its index; only index 0 gets HouseAbilityType
		/// ImmediateChosenAction, and any other index is left as created.
		/// </summary>
		protected override void onAbilityCreated (int index, AbilityDefinition ability)
		{
			if (index == 0) {
				ability.Has<HouseCardAbilities?> (IronAttributes.HouseAbilityType, HouseCardAbilities.ImmediateChosenAction);
			}
		}
	}
}
