/*
 * Declares archetype 145, a strength-2 Garrison at the Lannisport node index with a localized
 * name; no house or player-count attributes are set.
 */
using IronCanis.data;
using IronCanis.data.attributes;
using Canis.attributes;
using Canis.utils.ids;
using Canis.utils.localization;

namespace IronCanis.archetypes.neutralForceTokens {
	
	public class LannisportGarrison : IronArchetype {
		public static ArchetypeID archID = new ArchetypeID(145);
		
		public LannisportGarrison() {
			archetypeID = archID;
			
			// Reads archetypeID, so it depends on the assignment above.
			Has(IronAttributes.ArchID, archetypeID);
			Has(TCAttributes.Name, new LocalizableText("mapNode.Lannisport"));
			Has(IronAttributes.Strength, 2);
			Has(IronAttributes.Index, IronNodeIndex.Lannisport);
			Has(IronAttributes.IronType, IronTypes.Garrison);
		}
	}
	
}
