/*
 * Declares archetype 157, a StormsEnd neutral-force token with strength 4 and both MinPlayers and
 * MaxPlayers set to 4.
 */
using IronCanis.data;
using IronCanis.data.attributes;
using Canis.attributes;
using Canis.utils.ids;
using Canis.utils.localization;

namespace IronCanis.archetypes.neutralForceTokens {
	
	public class StormsEndTwo : IronArchetype {
		public static ArchetypeID archID = new ArchetypeID(157);
		
		public StormsEndTwo() {
			archetypeID = archID;
			
			Has(IronAttributes.ArchID, archetypeID);
			Has(TCAttributes.Name, new LocalizableText("mapNode.StormsEnd"));
			// Strength 4 sits between the 3 of most paired tokens and the 5 of the King's Landing
			// tokens.
			Has(IronAttributes.Strength, 4);
			Has(IronAttributes.MinPlayers, 4);
			Has(IronAttributes.MaxPlayers, 4);
			Has(IronAttributes.Index, IronNodeIndex.StormsEnd);
			Has(IronAttributes.IronType, IronTypes.NeutralForceToken);
			Has<FamilyHouses>(IronAttributes.House, FamilyHouses.NeutralForce);
		}
	}
	
}
