/*
 * Declares archetype 341, a strength-2 Garrison at the KingsLanding node index with a localized
 * name key; unlike the neutral-force tokens, its constructor sets no house or player-count
 * attributes.
 */
using IronCanis.data;
using IronCanis.data.attributes;
using Canis.attributes;
using Canis.utils.ids;
using Canis.utils.localization;

namespace IronCanis.archetypes.neutralForceTokens {
	
	public class Campaign3KingsLandingGarrison : IronArchetype {
		public static ArchetypeID archID = new ArchetypeID(341);
		
		public Campaign3KingsLandingGarrison() {
			// Assigned before the Has calls because the ArchID attribute below reads this field.
			archetypeID = archID;
			
			Has(IronAttributes.ArchID, archetypeID);
			Has(TCAttributes.Name, new LocalizableText("mapNode.KingsLanding"));
			Has(IronAttributes.Strength, 2);
			Has(IronAttributes.Index, IronNodeIndex.KingsLanding);
			Has(IronAttributes.IronType, IronTypes.Garrison);
		}
	}
	
}
