/*
 * Declares archetype 144, a King's Landing neutral-force token with strength 5 and player bounds 4
 * to 6.
 */
using IronCanis.data;
using IronCanis.data.attributes;
using Canis.attributes;
using Canis.utils.ids;
using Canis.utils.localization;

namespace IronCanis.archetypes.neutralForceTokens {
	
	public class KingsLandingTwo : IronArchetype {
		public static ArchetypeID archID = new ArchetypeID(144);
		
		public KingsLandingTwo() {
			archetypeID = archID;
			
			Has(IronAttributes.ArchID, archetypeID);
			Has(TCAttributes.Name, new LocalizableText("mapNode.KingsLanding"));
			Has(IronAttributes.Strength, 5);
			// This MinPlayers of 4 is one above KingsLandingOne's MaxPlayers of 3, and the
			// strength stays 5 in both.
			Has(IronAttributes.MinPlayers, 4);
			Has(IronAttributes.MaxPlayers, 6);
			Has(IronAttributes.Index, IronNodeIndex.KingsLanding);
			Has(IronAttributes.IronType, IronTypes.NeutralForceToken);
			Has<FamilyHouses>(IronAttributes.House, FamilyHouses.NeutralForce);
		}
	}
	
}
