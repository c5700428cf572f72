/*
 * Declares archetype 141, a strength-0 neutral-force token at the Highgarden node index with
 * MaxPlayers 3 and no MinPlayers.
 */
using IronCanis.data;
using IronCanis.data.attributes;
using Canis.attributes;
using Canis.utils.ids;
using Canis.utils.localization;

namespace IronCanis.archetypes.neutralForceTokens {
	
	public class HighGarden : IronArchetype {
		public static ArchetypeID archID = new ArchetypeID(141);
		
		public HighGarden() {
			archetypeID = archID;
			
			Has(IronAttributes.ArchID, archetypeID);
			// HighGardenGarrison reuses this same name key and node index with the Garrison type.
			Has(TCAttributes.Name, new LocalizableText("mapNode.Highgarden"));
			Has(IronAttributes.Strength, 0);
			Has(IronAttributes.MaxPlayers, 3);
			Has(IronAttributes.Index, IronNodeIndex.Highgarden);
			Has(IronAttributes.IronType, IronTypes.NeutralForceToken);
			Has<FamilyHouses>(IronAttributes.House, FamilyHouses.NeutralForce);
		}
	}
	
}
