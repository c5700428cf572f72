/*
 * Declares archetype 143, a King's Landing neutral-force token with strength 5 and MaxPlayers 3
 * but no MinPlayers.
 */
using IronCanis.data;
using IronCanis.data.attributes;
using Canis.attributes;
using Canis.utils.ids;
using Canis.utils.localization;

namespace IronCanis.archetypes.neutralForceTokens {
	
	public class KingsLandingOne : IronArchetype {
		public static ArchetypeID archID = new ArchetypeID(143);
		
		public KingsLandingOne() {
			archetypeID = archID;
			
			Has(IronAttributes.ArchID, archetypeID);
			Has(TCAttributes.Name, new LocalizableText("mapNode.KingsLanding"));
			// KingsLandingTwo also uses strength 5, with MinPlayers 4 and MaxPlayers 6, so its
			// lower bound sits above this token's upper bound of 3.
			Has(IronAttributes.Strength, 5);
			Has(IronAttributes.MaxPlayers, 3);
			Has(IronAttributes.Index, IronNodeIndex.KingsLanding);
			Has(IronAttributes.IronType, IronTypes.NeutralForceToken);
			Has<FamilyHouses>(IronAttributes.House, FamilyHouses.NeutralForce);
		}
	}
	
}
