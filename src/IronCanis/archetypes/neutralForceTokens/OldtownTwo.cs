/*
 * Declares archetype 147, an Oldtown neutral-force token with strength 3 and both MinPlayers and
 * MaxPlayers set to 4.
 */
using IronCanis.data;
using IronCanis.data.attributes;
using Canis.attributes;
using Canis.utils.ids;
using Canis.utils.localization;

namespace IronCanis.archetypes.neutralForceTokens {
	
	public class OldtownTwo : IronArchetype {
		public static ArchetypeID archID = new ArchetypeID(147);
		
		public OldtownTwo() {
			archetypeID = archID;
			
			Has(IronAttributes.ArchID, archetypeID);
			Has(TCAttributes.Name, new LocalizableText("mapNode.Oldtown"));
			Has(IronAttributes.Strength, 3);
			// The lower bound of 4 is one above OldtownOne's MaxPlayers of 3.
			Has(IronAttributes.MinPlayers, 4);
			Has(IronAttributes.MaxPlayers, 4);
			Has(IronAttributes.Index, IronNodeIndex.Oldtown);
			Has(IronAttributes.IronType, IronTypes.NeutralForceToken);
			Has<FamilyHouses>(IronAttributes.House, FamilyHouses.NeutralForce);
		}
	}
	
}
