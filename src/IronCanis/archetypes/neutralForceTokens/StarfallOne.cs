/*
 * Declares archetype 154, a strength-0 neutral-force token at the Starfall node index with
 * MaxPlayers 3 and no MinPlayers.
 */
using IronCanis.data;
using IronCanis.data.attributes;
using Canis.attributes;
using Canis.utils.ids;
using Canis.utils.localization;

namespace IronCanis.archetypes.neutralForceTokens {
	
	public class StarfallOne : IronArchetype {
		public static ArchetypeID archID = new ArchetypeID(154);
		
		public StarfallOne() {
			archetypeID = archID;
			
			Has(IronAttributes.ArchID, archetypeID);
			Has(TCAttributes.Name, new LocalizableText("mapNode.Starfall"));
			// StarfallTwo shares this node index with strength 3 and player bounds 4 to 5.
			Has(IronAttributes.Strength, 0);
			Has(IronAttributes.MaxPlayers, 3);
			Has(IronAttributes.Index, IronNodeIndex.Starfall);
			Has(IronAttributes.IronType, IronTypes.NeutralForceToken);
			Has<FamilyHouses>(IronAttributes.House, FamilyHouses.NeutralForce);
		}
	}
	
}
