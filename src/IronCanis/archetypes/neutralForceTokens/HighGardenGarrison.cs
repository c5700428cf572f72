/*
 * Declares archetype 142, a strength-2 Garrison at the Highgarden node index, reusing the
 * HighGarden token's name key but setting no house or player limits.
 */
using IronCanis.data;
using IronCanis.data.attributes;
using Canis.attributes;
using Canis.utils.ids;
using Canis.utils.localization;

namespace IronCanis.archetypes.neutralForceTokens {
	
	public class HighGardenGarrison : IronArchetype {
		public static ArchetypeID archID = new ArchetypeID(142);
		
		public HighGardenGarrison() {
			archetypeID = archID;
			
			Has(IronAttributes.ArchID, archetypeID);
			Has(TCAttributes.Name, new LocalizableText("mapNode.Highgarden"));
			Has(IronAttributes.Strength, 2);
			Has(IronAttributes.Index, IronNodeIndex.Highgarden);
			Has(IronAttributes.IronType, IronTypes.Garrison);
		}
	}
	
}
