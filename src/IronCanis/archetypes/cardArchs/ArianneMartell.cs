/*
 * Defines a Martell house card archetype with ID 5 and strength 1. The constructor records its
 * attributes and one ability ID, and the onAbilityCreated override then marks that ability's
 * timing.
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
    public class ArianneMartell : IronArchetype
	{
		public static ArchetypeID archID = new ArchetypeID (5);

		public ArianneMartell ()
		{
			archetypeID = archID;
			Has (IronAttributes.ArchID, archetypeID);
			Has (TCAttributes.Name, new LocalizableText ("ariannemartell.title"));
			Has(IronAttributes.Description, new LocalizableText("ariannemartell.description"));
			Has (IronAttributes.Image, "T_crd_martell_arianne");
			Has<int?> (IronAttributes.Strength, 1);
			Has<FamilyHouses?> (IronAttributes.House, FamilyHouses.Martell);
			Has<CardFrames?> (IronAttributes.CardFrame, CardFrames.House);
			Has (IronAttributes.AbilityIDs, new List<AbilityID> {
                AriannaMartellAbility.AbilityID
            });
		}

		/// <summary>
		/// Called with each created ability's index; index 0 gets HouseAbilityType LoseCombat. The
		/// ability ID list has one entry, so a second ability would get no tag from this override
		/// unless the check is extended.
		/// </summary>
		protected override void onAbilityCreated (int index, AbilityDefinition ability)
		{
			if (index == 0) {
				ability.Has<HouseCardAbilities?> (IronAttributes.HouseAbilityType, HouseCardAbilities.LoseCombat);
			}
		}
	}
}
