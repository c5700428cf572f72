/*
 * Declares archetype 149, a PrincesPass neutral-force token with strength 3 and player bounds 4 to
 * 5.
 */
using IronCanis.data;
using IronCanis.data.attributes;
using Canis.attributes;
using Canis.utils.ids;
using Canis.utils.localization;

namespace IronCanis.archetypes.neutralForceTokens {
	
	public class PrincesPassTwo : IronArchetype {
		public static ArchetypeID archID = new ArchetypeID(149);
		
		public PrincesPassTwo() {
			archetypeID = archID;
			
			Has(IronAttributes.ArchID, archetypeID);
			Has(TCAttributes.Name, new LocalizableText("mapNode.PrincesPass"));
			Has(IronAttributes.Strength, 3);
			// Starts one above PrincesPassOne's MaxPlayers of 3, and ends at 5 rather than the 4
			// used by several other tokens.
			Has(IronAttributes.MinPlayers, 4);
			Has(IronAttributes.MaxPlayers, 5);
			Has(IronAttributes.Index, IronNodeIndex.PrincesPass);
			Has(IronAttributes.IronType, IronTypes.NeutralForceToken);
			Has<FamilyHouses>(IronAttributes.House, FamilyHouses.NeutralForce);
		}
	}
	
}
