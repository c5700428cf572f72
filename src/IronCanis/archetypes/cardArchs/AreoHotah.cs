/*
 * Defines a Martell house card archetype with ID 4, strength 3 and one fortification, all set in
 * the constructor, with no abilities or description.
 */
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
    public class AreoHotah : IronArchetype
	{
		public static ArchetypeID archID = new ArchetypeID (4);

		public AreoHotah ()
		{
			archetypeID = archID;
			Has (IronAttributes.ArchID, archetypeID);
			Has (TCAttributes.Name, new LocalizableText ("areohotah.title"));
			Has (IronAttributes.Image, "T_crd_martell_areo");
			// Strength 3 and the single fortification below are the only combat figures this
			// archetype records.
			Has<int?> (IronAttributes.Strength, 3);
			Has<FamilyHouses?> (IronAttributes.House, FamilyHouses.Martell);
			Has<CardFrames?> (IronAttributes.CardFrame, CardFrames.House);
			Has<int?> (IronAttributes.Fortifications, 1);
		}
	}
}
