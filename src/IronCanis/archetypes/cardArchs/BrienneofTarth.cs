/*
 * Defines a Baratheon house card archetype with ID 9 and strength 2 that records one fortification
 * and one sword as plain attributes, with no ability IDs.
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
    public class BrienneofTarth : IronArchetype
	{
		public static ArchetypeID archID = new ArchetypeID (9);

		public BrienneofTarth ()
		{
			archetypeID = archID;
			Has (IronAttributes.ArchID, archetypeID);
			Has (TCAttributes.Name, new LocalizableText ("brienneoftarth.title"));
			Has (IronAttributes.Image, "T_crd_baratheon_brienne");
			Has<int?> (IronAttributes.Strength, 2);
			Has<FamilyHouses?> (IronAttributes.House, FamilyHouses.Baratheon);
			Has<CardFrames?> (IronAttributes.CardFrame, CardFrames.House);
			// Fortifications and Swords are stored as separate int? counts of 1 each and are not
			// folded into Strength.
			Has<int?> (IronAttributes.Fortifications, 1);
			Has<int?> (IronAttributes.Swords, 1);
		}
	}
}
