/*
 * Declares archetype 150, a strength-0 neutral-force token at the Pyke node index with MinPlayers
 * and MaxPlayers both 3.
 */
using IronCanis.data;
using IronCanis.data.attributes;
using Canis.attributes;
using Canis.utils.ids;
using Canis.utils.localization;

namespace IronCanis.archetypes.neutralForceTokens {
	
	public class Pyke : IronArchetype {
		public static ArchetypeID archID = new ArchetypeID(150);
		
		public Pyke() {
			archetypeID = archID;
			
			Has(IronAttributes.ArchID, archetypeID);
			Has(TCAttributes.Name, new LocalizableText("mapNode.Pyke"));
			Has(IronAttributes.Strength, 0);
			// The other tokens here set MinPlayers only to 4, so this is the only one with a lower
			// bound of 3.
			Has(IronAttributes.MinPlayers, 3);
			Has(IronAttributes.MaxPlayers, 3);
			Has(IronAttributes.Index, IronNodeIndex.Pyke);
			Has(IronAttributes.IronType, IronTypes.NeutralForceToken);
			Has<FamilyHouses>(IronAttributes.House, FamilyHouses.NeutralForce);
		}
	}
	
}
