/*
 * Declares archetype 146, a strength-0 neutral-force token at the Oldtown node index with
 * MaxPlayers 3 and no MinPlayers.
 */
using IronCanis.data;
using IronCanis.data.attributes;
using Canis.attributes;
using Canis.utils.ids;
using Canis.utils.localization;

namespace IronCanis.archetypes.neutralForceTokens {
	
	public class OldtownOne : IronArchetype {
		public static ArchetypeID archID = new ArchetypeID(146);
		
		public OldtownOne() {
			archetypeID = archID;
			
			Has(IronAttributes.ArchID, archetypeID);
			Has(TCAttributes.Name, new LocalizableText("mapNode.Oldtown"));
			// OldtownTwo shares this node index but has strength 3 and player bounds 4 to 4.
			Has(IronAttributes.Strength, 0);
			Has(IronAttributes.MaxPlayers, 3);
			Has(IronAttributes.Index, IronNodeIndex.Oldtown);
			Has(IronAttributes.IronType, IronTypes.NeutralForceToken);
			Has<FamilyHouses>(IronAttributes.House, FamilyHouses.NeutralForce);
		}
	}
	
}
