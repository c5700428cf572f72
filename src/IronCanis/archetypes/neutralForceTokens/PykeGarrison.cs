/*
 * Declares archetype 151, a strength-2 Garrison at the Pyke node index, sharing the Pyke token's
 * name key but setting no house or player limits.
 */
using IronCanis.data;
using IronCanis.data.attributes;
using Canis.attributes;
using Canis.utils.ids;
using Canis.utils.localization;

namespace IronCanis.archetypes.neutralForceTokens {
	
	public class PykeGarrison : IronArchetype {
		public static ArchetypeID archID = new ArchetypeID(151);
		
		public PykeGarrison() {
			archetypeID = archID;
			
			Has(IronAttributes.ArchID, archetypeID);
			Has(TCAttributes.Name, new LocalizableText("mapNode.Pyke"));
			Has(IronAttributes.Strength, 2);
			Has(IronAttributes.Index, IronNodeIndex.Pyke);
			Has(IronAttributes.IronType, IronTypes.Garrison);
		}
	}
	
}
