/*
 * Declares archetype 155, a Starfall neutral-force token with strength 3 and player bounds 4 to 5.
 */
using IronCanis.data;
using IronCanis.data.attributes;
using Canis.attributes;
using Canis.utils.ids;
using Canis.utils.localization;

namespace IronCanis.archetypes.neutralForceTokens {
	
	public class StarfallTwo : IronArchetype {
		public static ArchetypeID archID = new ArchetypeID(155);
		
		public StarfallTwo() {
			archetypeID = archID;
			
			Has(IronAttributes.ArchID, archetypeID);
			Has(TCAttributes.Name, new LocalizableText("mapNode.Starfall"));
			Has(IronAttributes.Strength, 3);
			// One above StarfallOne's MaxPlayers of 3, so the two tokens' bounds do not overlap.
			Has(IronAttributes.MinPlayers, 4);
			Has(IronAttributes.MaxPlayers, 5);
			Has(IronAttributes.Index, IronNodeIndex.Starfall);
			Has(IronAttributes.IronType, IronTypes.NeutralForceToken);
			Has<FamilyHouses>(IronAttributes.House, FamilyHouses.NeutralForce);
		}
	}
	
}
